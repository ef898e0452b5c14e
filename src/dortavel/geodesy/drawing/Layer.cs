using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using dortavel.geodesy.drawing.formats;
using PointD = dortavel.geodesy.drawing.PointD;
using Size = System.Drawing.Size;

namespace dortavel.geodesy.drawing
{
	public class Layer
	{
		#region VARIABLES

		private bool labelVisible = true;
		private ArrayList entities = new ArrayList();
		private string name;
		private string exportName;
		private string label;
		private bool visible;
		private LayerStyle style;
		private double scale = 1.0;
		private DrawFilter filter;

		public Type geometry;
		private double translationX;
		private double translationY;

		#endregion

		#region METHODS

		/// <summary>
		/// Initializes a new instance of the <c>Layer</c> class, with the specified name, geometry type, style, and visibility.
		/// </summary>
		/// <param name="name">The name of the layer to create.</param>
		/// <param name="geometry">The geometry type of the entities contained in the layer.</param>
		/// <param name="style">The layer style specifying the representation of the layer.</param>
		/// <param name="visible">The visibility of the layer.</param>
		/// <param name="labelVisible">The visibility of the label.</param>
		public Layer(string name, Type geometry, LayerStyle style, bool visible, Boolean labelVisible)
		{
			this.name = name;
			// The resource key is "draw_msgExport" followed by the simple type name. For example,
			// DrawVector gives "draw_msgExportDrawVector".
			this.exportName = Drawing2D.LangResx.GetString("draw_msgExport" + geometry.ToString().Substring(geometry.ToString().LastIndexOf(".") + 1), Drawing2D.LangCulture);
			this.label = null;
			this.geometry = geometry;
			this.visible = visible;
			this.labelVisible = labelVisible;
			this.style = style;
		}

		/// <summary>
		/// Sets the properties of the layer to the specified values.
		/// </summary>
		/// <param name="name">The name of the layer to be updated.</param>
		/// <param name="label">The display name of the layer to be updated.</param>
		/// <param name="geometry">The geometry type of the entities contained in the layer.</param>
		/// <param name="style">The style to be applied to the updated layer.</param>
		/// <param name="visible">The visibility of the updated layer.</param>
		/// <param name="labelVisible">Specifies whether the geometry label is visible or not.</param>
		/// <param name="opacity">The opacity of the updated layer.</param>
		public void Update(string name, string label, Type geometry, LayerStyle style, bool visible, Boolean labelVisible, float opacity)
		{
			this.name = name;
			this.exportName = Drawing2D.LangResx.GetString("draw_msgExport" + geometry.ToString().Substring(geometry.ToString().LastIndexOf(".") + 1), Drawing2D.LangCulture);
			this.label = null;
			// The label was cleared just above, so GetLabel returns the localized default here. A
			// custom label is stored only when it differs from that default, and otherwise the
			// default stays in use.
			if ((this.GetLabel() != label) || (this.GetLabel() != null && this.GetLabel().CompareTo(label) != 0))
				this.label = label;
			this.geometry = geometry;
			this.visible = visible;
			this.labelVisible = labelVisible;
			this.style = style;
		}

		internal DrawFilter GetFilter()
		{
			return filter;
		}

		internal void SetFilter(DrawFilter filter)
		{
			this.filter = filter;
		}

		internal void SetTranslation(double translationX, double translationY)
		{
			this.translationX = translationX;
			this.translationY = translationY;
		}

		internal PointD GetTranslation()
		{
			return new PointD(translationX, translationY);
		}

		/// <summary>
		/// Sets the drawing scale.
		/// </summary>
		public void SetScaleFactor(float scaleFactor)
		{
			scale = scaleFactor;
		}

		/// <summary>
		/// Sets the drawing scale.
		/// </summary>
		public void SetScaleFactorAuto()
		{
			if (this.geometry == typeof(DrawVector))
			{
				// Scale is cleared before the extents are computed, so a stale value from an
				// earlier pass does not carry into the new one.
				scale = 0.0D;

				// ZOOM FACTOR
				PointD lowerLeft = new PointD();
				PointD upperRight = new PointD();
				this.GetExtents(ref lowerLeft, ref upperRight, false);
				double medianLength = this.GetMedianLength();
				// The ratio compares the layer width with twenty median vector lengths and is
				// rounded to a power of ten. For example, a width of 500 and a median of 0.1 give
				// 250, which rounds up to 1000. A ratio of 0.03 gives 1/10^2 = 0.01.
				double factor = Math.Abs(upperRight.X - lowerLeft.X) / (20.0D * medianLength);
				if (factor < 1)
					factor = Convert.ToSingle(1.0D / Math.Pow(10.0D, Math.Ceiling(Math.Log10(1.0D / factor))));
				else if (double.IsInfinity(factor))
					factor = 1000000;
				else
					factor = Convert.ToSingle(Math.Pow(10.0D, Math.Ceiling(Math.Log10(factor))));

				scale = factor;
			}
			else
			{
				scale = 1.0D;
			}
		}

		/// <summary>
		/// Gets the drawing scale.
		/// </summary>
		public double GetScaleFactor()
		{
			return scale;
		}

		/// <summary>
		/// Determines whether the layer is currently visible or not.
		/// </summary>
		public Boolean IsVisible()
		{
			return visible;
		}

		/// <summary>
		/// Sets the visibility of the layer.
		/// </summary>
		/// <param name="visible">The visibility of the layer.</param>
		public void SetVisible(Boolean visible)
		{
			this.visible = visible;
		}

		/// <summary>
		/// Determines whether the label is currently visible or not.
		/// </summary>
		public Boolean IsLabelVisible()
		{
			return labelVisible;
		}

		/// <summary>
		/// Sets the visibility of the geometry labels.
		/// </summary>
		/// <param name="visible">The visibility of the labels.</param>
		public void SetLabelVisible(Boolean visible)
		{
			this.labelVisible = visible;
		}

		/// <summary>
		/// Gets the name of the layer.
		/// </summary>
		public string GetName()
		{
			return this.name;
		}

		/// <summary>
		/// Gets the display name of the layer.
		/// </summary>
		public string GetLabel()
		{
			// A null label means the localized type name is used. The resource key is built from
			// the simple name of the geometry type.
			if (label == null)
				return Drawing2D.LangResx.GetString("draw_msgType" + geometry.ToString().Substring(geometry.ToString().LastIndexOf(".") + 1), Drawing2D.LangCulture);
			return label;
		}

		/// <summary>
		/// Sets the display name of the layer.
		/// </summary>
		public void SetLabel(string label)
		{
			if (label == null || label == "")
			{
				this.label = null;
			}
			else
			{
				// A label equal to the current displayed text is not stored, which keeps a default
				// label as null so IsDefaultLabel stays true.
				if ((GetLabel() != label) || (GetLabel().CompareTo(label) != 0))
					this.label = label;
			}
		}

		public Boolean IsDefaultLabel()
		{
			return label == null;
		}

		public string GetExportName()
		{
			// This falls back to the raw label field, which may be null when the label is the
			// default.
			if (exportName == null)
				return label;
			else
				return exportName;
		}

		public void SetExportName(string exportName)
		{
			this.exportName = exportName;
		}
		/// <summary>
		/// Gets the geometry type of the layer.
		/// </summary>
		public Type GetGeometry()
		{
			return geometry;
		}

		/// <summary>
		/// Gets the layer style.
		/// </summary>
		public LayerStyle GetStyle()
		{
			return style;
		}

		/// <summary>
		/// Sets the layer style.
		/// </summary>
		/// <param name="style">The layer style specifying the representation of the layer.</param>
		public void SetStyle(LayerStyle style)
		{
			this.style = style;
		}

		internal void SetDisplaySettings(DisplaySettings.LayerSettings layerSettings)
		{
			if (layerSettings.Name != null)
			{
				// Any failure while applying the settings stops the remaining setters without
				// reporting it. Settings applied before the failure are kept.
				try
				{
					this.SetLabel(layerSettings.Label);
					this.SetTranslation(layerSettings.Translation[0], layerSettings.Translation[1]);
					this.SetScaleFactor(Convert.ToSingle(layerSettings.Scale));
					this.SetVisible(layerSettings.Visible);
					this.SetLabelVisible(layerSettings.LabelVisible);
					this.SetStyle(layerSettings.Style);
					this.SetFilter(layerSettings.Filter);
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Adds the specified entity to the layer.
		/// </summary>
		/// <param name="drawEntity">The drawing entity to be added.</param>
		public void AddEntity(DrawEntity drawEntity)
		{
			entities.Add(drawEntity);
		}

		public void AddEntities(DrawEntity[] drawEntities)
		{
			entities.AddRange(drawEntities);
		}

		/// <summary>
		/// Removes the specified entity from the layer.
		/// </summary>
		/// <param name="id">The id of the specific drawing entity to be removed.</param>
		/// <param name="type">The type of the specific drawing entity to be removed.</param>
		public DrawEntity RemoveEntity(Type type, int id)
		{
			DrawEntity drawEntity = GetEntity(type, id);
			if (drawEntity != null)
				entities.Remove(drawEntity);
			return drawEntity;
		}

		/// <summary>
		/// Removes all entities from the layer.
		/// </summary>
		public void RemoveAllEntities()
		{
			entities.Clear();
		}

		/// <summary>
		/// Removes all entities of the specified type from the layer.
		/// </summary>
		/// <param name="type">The type of the specific drawing entities to be removed.</param>
		public void RemoveAllEntities(Type type)
		{
			// The loop runs backwards so RemoveAt does not shift indexes that have not been
			// visited yet. Only exact type matches are removed, not subclasses.
			for (int i = entities.Count - 1; i >= 0; i--)
			{
				DrawEntity drawEntity = entities[i] as DrawEntity;
				if (drawEntity != null && drawEntity.GetType() == type)
					entities.RemoveAt(i);
			}
		}

		/// <summary>
		/// A duplicate layer holds only its source layer as its sole entity, so callers get the
		/// source's live list. Changes to the returned list affect the source layer.
		/// </summary>
		public ArrayList GetEntities()
		{
			if (IsDuplicate())
				return ((Layer)entities[0]).entities;
			return entities;
		}

		private DrawEntity GetEntity(Type type, int id)
		{
			ArrayList entities = this.entities;

			if (IsDuplicate())
				entities = ((Layer)this.entities[0]).entities;

			foreach (DrawEntity drawEntity in entities)
				if (drawEntity.GetType() == type && drawEntity.id == id)
					return drawEntity;

			return null;
		}

		/// <summary>
		/// Marks a layer whose single entity is another Layer rather than a DrawEntity. Code that
		/// casts each entity to DrawEntity must check this first.
		/// </summary>
		public Boolean IsDuplicate()
		{
			return (entities.Count == 1 && entities[0].GetType() == typeof(Layer));
		}

		public double GetMedianLength()
		{
			List<double> lengths = new List<double>();
			ArrayList entities = GetEntities();
			for (int i = 0; i < entities.Count; i++)
				if (entities[i].GetType() == typeof(DrawVector))
				{
					DrawVector drawVector = (DrawVector)entities[i];
					lengths.Add(Math.Sqrt(Math.Pow(drawVector.dX, 2) + Math.Pow(drawVector.dY, 2)));
				}
			if (lengths.Count == 0)
				return 0.0D;
			lengths.Sort();
			// For an even count this takes the upper of the two middle values. For example, with
			// four lengths it returns index 2. The values are not averaged.
			return lengths[Convert.ToInt32(Math.Floor(lengths.Count / 2.0D))];
		}

		/// <summary>
		/// With updateMode set, the incoming corners seed the bounds, so extents can build up
		/// across layers. Otherwise they start at the infinities. If no entity passes the filter,
		/// the corners are returned unchanged in update mode, or as +/-infinity otherwise.
		/// </summary>
		public void GetExtents(ref PointD lowerLeft, ref PointD upperRight, Boolean updateMode)
		{
			double minX = Double.PositiveInfinity, minY = Double.PositiveInfinity, maxX = Double.NegativeInfinity, maxY = Double.NegativeInfinity;
			if (updateMode)
			{
				minX = lowerLeft.X;
				minY = lowerLeft.Y;
				maxX = upperRight.X;
				maxY = upperRight.Y;
			}
			DrawFilter filter = GetFilter();
			PointD translation = GetTranslation();
			ArrayList entities = GetEntities();
			if (entities != null && entities.Count > 0)
				for (int i = 0; i < entities.Count; i++)
				{
					DrawEntity item = (DrawEntity)entities[i];
					if (item.CheckFilter(filter, translation))
					{
						RectangleF extent = item.GetExtents();
						// Extents are shifted by the layer translation so that layers can be
						// compared in shared drawing coordinates.
						if (extent.Left + this.translationX < minX)
							minX = extent.Left + this.translationX;
						if (extent.Right + this.translationX > maxX)
							maxX = extent.Right + this.translationX;
						// Entity extents have a positive height, so Top (= Y) is the lowest
						// northing and Bottom (Top plus Height) the highest.
						if (extent.Top + this.translationY < minY)
							minY = extent.Top + this.translationY;
						if (extent.Bottom + this.translationY > maxY)
							maxY = extent.Bottom + this.translationY;
					}
				}
			lowerLeft = new PointD(minX, minY);
			upperRight = new PointD(maxX, maxY);
		}

		/// <summary>
		/// The copy shares the style, the filter and the entity objects with the original. Only the
		/// list that holds them is new.
		/// </summary>
		public Layer Copy(string newName, string newLabel)
		{
			Layer newLayer = new Layer(newName, this.geometry, this.style, this.visible, this.labelVisible)
			{
				label = newLabel,
				filter = this.filter,
				labelVisible = this.labelVisible,
				scale = this.scale,
				translationX = this.translationX,
				translationY = this.translationY,
				entities = new ArrayList()
			};
			newLayer.entities.AddRange(entities);
			return newLayer;
		}

		/// <summary>
		/// Writes one DXF ENTITIES section per visible layer, with each entity that passes the
		/// filter placed between the section header and ENDSEC group codes.
		/// </summary>
		internal void ExportToDxf(ref StreamWriter sw, ref View oView, double pixelSize)
		{
			if (this.visible)
			{
				//HEADER
				sw.WriteLine("  0");
				sw.WriteLine("SECTION");
				sw.WriteLine("  2");
				sw.WriteLine("ENTITIES");

				// A duplicate layer exports the entities of its source layer.
				ArrayList entities = GetEntities();
				for (int j = 0; j < entities.Count; j++)
				{
					Layer layer = this;
					// The layer name is computed again for every entity.
					string layerName = dortavel.geodesy.drawing.formats.Autocad.ToLayerName(ref oView, ref layer);
					DrawEntity item = (DrawEntity)entities[j];
					if (item.CheckFilter(layer.filter, layer.GetTranslation()))
						item.ExportToDxf(ref sw, ref layer, layerName, pixelSize);
				}

				//FOOTER
				sw.WriteLine("  0");
				sw.WriteLine("ENDSEC");
			}
		}

		#endregion
	}
}
