using System;
using System.Collections;

namespace dortavel.geodesy.parsers.ili
{
	/// <summary>
	/// A named part of an INTERLIS 1 description that may declare domains: the transfer, a model,
	/// a topic or a table.
	/// </summary>
	public class ModelElement
	{
		protected string name;
		protected ArrayList domains = new ArrayList();

		public ModelElement(string name)
		{
			this.name = name;
		}

		public string GetName() { return name; }

		public void SetName(string name) { this.name = name; }

		public ArrayList GetDomains() { return domains; }

		public void AddDomain(Domain domain) { domains.Add(domain); }
	}

	/// <summary>
	/// TRANSFER Name; with the domains declared before the first model, and the models.
	/// </summary>
	public class Transfer : ModelElement
	{
		private ArrayList models = new ArrayList();

		public Transfer(string name) : base(name) { }

		public ArrayList GetModels() { return models; }

		public void AddModel(Model model) { models.Add(model); }
	}

	/// <summary>
	/// MODEL Name ... END Name. with its domains and topics.
	/// </summary>
	public class Model : ModelElement
	{
		private ArrayList topics = new ArrayList();

		public Model(string name) : base(name) { }

		public ArrayList GetTopics() { return topics; }

		public void AddTopic(Topic topic) { topics.Add(topic); }
	}

	/// <summary>
	/// TOPIC Name = ... END Name. with its domains and tables.
	/// </summary>
	public class Topic : ModelElement
	{
		private ArrayList tables = new ArrayList();

		public Topic(string name) : base(name) { }

		public ArrayList GetTables() { return tables; }

		public void AddTable(Table table) { tables.Add(table); }

		/// <summary>
		/// The table of that exact name, or null.
		/// </summary>
		public Table GetTableByName(string tableName)
		{
			foreach (Table t in tables)
				if (t.GetName() == tableName) return t;
			return null;
		}
	}

	/// <summary>
	/// TABLE Name = attributes IDENT ... END Name; In a transfer file (ITF) the main table holds one
	/// column per attribute, except POLYLINE (and POLITEM) lines, which follow the OBJE line, and
	/// SURFACE; every SURFACE and AREA attribute adds a table "Name_Attribute" holding its lines.
	/// </summary>
	public class Table : ModelElement
	{
		private bool isOptional;
		private ArrayList attributes = new ArrayList();
		private ArrayList idents = new ArrayList();

		public Table(string name, bool isOptional) : base(name)
		{
			this.isOptional = isOptional;
		}

		public bool IsOptional() { return isOptional; }

		public ArrayList GetAttributes() { return attributes; }

		public void AddAttribute(Attribute attribute) { attributes.Add(attribute); }

		public ArrayList GetIdents() { return idents; }

		public void AddIdent(Ident ident) { idents.Add(ident); }

		/// <summary>
		/// The attributes that hold a geometry, or null if there is none.
		/// </summary>
		public ArrayList ContainsGeometry()
		{
			ArrayList geometries = new ArrayList();
			foreach (Attribute a in attributes)
				if (a.IsGeometry()) geometries.Add(a);
			return geometries.Count > 0 ? geometries : null;
		}

		/// <summary>
		/// The number of tables this table takes in a transfer file: itself and one per SURFACE or
		/// AREA attribute.
		/// </summary>
		public int GetGeometryTablesCount()
		{
			int count = 1;
			foreach (Attribute a in attributes)
				if (a.IsGeometry() && (a.GetDomain().GetGeometry() == "SURFACE" || a.GetDomain().GetGeometry() == "AREA")) count++;
			return count;
		}

		/// <summary>
		/// The first attribute whose domain has that geometry type, or null.
		/// </summary>
		public Attribute GetGeomAttributeByType(string geometry)
		{
			foreach (Attribute a in attributes)
				if (a.IsGeometry() && a.GetDomain().GetGeometry() == geometry) return a;
			return null;
		}

		/// <summary>
		/// The attribute of that name; with geometryOnly, only if it holds a geometry.
		/// </summary>
		public Attribute GetGeomAttributeByName(string attributeName, bool geometryOnly)
		{
			Attribute a = GetAttributeByName(attributeName);
			return a != null && (a.IsGeometry() || !geometryOnly) ? a : null;
		}

		public Attribute GetAttributeByName(string attributeName)
		{
			foreach (Attribute a in attributes)
				if (a.GetName() == attributeName) return a;
			return null;
		}

		/// <summary>
		/// The column of the attribute in the main table of a transfer file, counted from 0 after
		/// the object id; -1 if the attribute has no column there.
		/// </summary>
		public int GetAttributeIndex(Attribute attribute)
		{
			int index = 0;
			foreach (Attribute a in attributes)
			{
				if (a == attribute) return index;
				if (!a.IsGeometry() || Array.IndexOf(new string[] { "POLYLINE", "POLITEM", "SURFACE" }, a.GetDomain().GetGeometry()) < 0) index++;
			}
			return -1;
		}
	}
}
