using System.Collections;

namespace dortavel.geodesy.parsers.ili
{
	/// <summary>
	/// An attribute of a table: Name: [OPTIONAL] domain. A reference (->) has a domain without type.
	/// </summary>
	public class Attribute
	{
		private string name;
		private bool isOptional;
		private Domain domain;

		public Attribute(string name, bool isOptional, ref Domain domain)
		{
			this.name = name;
			this.isOptional = isOptional;
			this.domain = domain;
		}

		public string GetName() { return name; }

		public bool IsOptional() { return isOptional; }

		public Domain GetDomain() { return domain; }

		public bool IsGeometry() { return domain != null && domain.GetGeometry() != null; }
	}

	/// <summary>
	/// One key of a table's IDENT statement: the names of the attributes that make it.
	/// </summary>
	public class Ident
	{
		private ArrayList names = new ArrayList();

		public Ident(string name)
		{
			names.Add(name);
		}

		public void AddIdentName(string name) { names.Add(name); }

		public ArrayList GetNames() { return names; }
	}
}
