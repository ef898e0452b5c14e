/*
 * Builds a readable text form of any subclass instance by reading its public instance properties
 * through reflection each time it is called, giving text such as {Name=A, Count=3}.
 */
using System.Reflection;
using System.Text;
using System.Linq.Expressions;

namespace System.Linq.Dynamic {
    public abstract class DynamicClass {
        public override string ToString() {
            PropertyInfo[] props = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            for (int i = 0; i < props.Length; i++) {
                // The separator goes only before the second and later entries, so a type with no
                // public properties yields "{}".
                if (i > 0) sb.Append(", ");
                sb.Append(props[i].Name);
                sb.Append("=");
                sb.Append(props[i].GetValue(this, null));
            }
            sb.Append("}");
            return sb.ToString();
        }
    }
}
