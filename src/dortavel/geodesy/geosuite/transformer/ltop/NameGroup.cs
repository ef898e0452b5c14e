namespace dortavel.geodesy.geosuite.transformer.ltop
{
    /// <summary>
    /// A name as a grouping key: two groups of the same name are equal.
    /// </summary>
    internal class NameGroup<T>
    {
        public T Name { get; }

        public NameGroup(T name)
        {
            Name = name;
        }

        public override bool Equals(object obj)
        {
            return obj is NameGroup<T> other && Equals(Name, other.Name);
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }
    }
}
