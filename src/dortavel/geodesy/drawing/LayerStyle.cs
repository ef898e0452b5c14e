using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace dortavel.geodesy.drawing
{
	[Serializable]
	public class LayerStyle
	{
		#region VARIABLES

		private Color drawColor;
		private Color drawHighlightColor;
		private float drawWidth;
		private DashStyle drawStyle;
		private float[] drawDashPattern;
		private Color labelColor;
		private Color labelHighlightColor;
		private Color labelHalo;
		private Font labelFont;
		private LayerLabelContent labelContent;
		private float opacity;

		#endregion

		#region METHODS

		/// <summary>
		/// Initializes a new instance of the <c>LayerStyle</c> class which specifies a default stype used for rendering <c>Layer</c> geometry.
		/// </summary>
		public LayerStyle()
		{
			drawColor = Color.White;
			drawHighlightColor = Color.Red;
			drawWidth = 2.0F;
			drawStyle = DashStyle.Solid;
			drawDashPattern = null;
			labelColor = Color.White;
			labelHighlightColor = Color.Red;
			labelHalo = Color.Transparent;
			// Each new default style creates its own Font object. Font is IDisposable.
			labelFont = new Font(FontFamily.GenericMonospace, 8.0F, FontStyle.Regular);
			labelContent = new LayerLabelContent(LayerLabelValue.None);
			opacity = 1.0F;
		}

		/// <summary>
		/// Initializes a new instance of the <c>LayerStyle</c> class which specifies a default stype used for rendering <c>Layer</c> geometry.
		/// </summary>
		/// <param name="opacity">The opacity of the layer.</param>
		public LayerStyle(float opacity)
		{
			// This constructor gives transparent colours and a width of 1, so only the opacity
			// matters to callers.
			drawColor = Color.Transparent;
			drawHighlightColor = Color.Transparent;
			drawWidth = 1.0F;
			drawStyle = DashStyle.Solid;
			drawDashPattern = null;
			labelColor = Color.Transparent;
			labelHighlightColor = Color.Transparent;
			labelHalo = Color.Transparent;
			labelFont = new Font(FontFamily.GenericMonospace, 8.0F, FontStyle.Regular);
			labelContent = new LayerLabelContent(LayerLabelValue.None);
			this.opacity = opacity;
		}

		/// <summary>
		/// Initializes a new instance of the <c>LayerStyle</c> class to the specified parameters.
		/// </summary>
		/// <param name="drawColor">The color used to draw the layer.</param>
		/// <param name="drawWidth">The width of the drawn layer geometry.</param>
		/// <param name="drawStyle">The line style of the drawn layer geometry.</param>
		/// <param name="labelColor">The color used to print the geometry label.</param>
		/// <param name="labelHalo">The color used to print the label halo.</param>
		/// <param name="labelFont">The label font settings, including font name, size, style, and other attributes.</param>
		/// <param name="labelContent">The specified annotation text content defined by the applied set of metadata labels.</param>
		/// <param name="opacity">The opacity of the layer, ranging from 0.0 to 1.0.</param>
		public LayerStyle(Color drawColor, float drawWidth, DashStyle drawStyle, float[] drawDashPattern, Color labelColor, Color labelHalo, Font labelFont, LayerLabelContent labelContent, float opacity)
		{
			this.drawColor = drawColor;
			// The highlight colours are always red here and cannot be set through this
			// constructor.
			this.drawHighlightColor = Color.Red;
			this.drawWidth = drawWidth;
			this.drawStyle = drawStyle;
			this.drawDashPattern = drawDashPattern;
			this.labelColor = labelColor;
			this.labelHighlightColor = Color.Red;
			this.labelHalo = labelHalo;
			this.labelFont = labelFont;
			this.labelContent = labelContent;
			this.opacity = opacity;
		}

		/// <summary>
		/// Gets the color used to draw the layer.
		/// </summary>
		public Color GetDrawColor()
		{
			return drawColor;
		}

		/// <summary>
		/// Gets the color used to draw the highlighted layer.
		/// </summary>
		public Color GetDrawHighlightColor()
		{
			return drawHighlightColor;
		}

		/// <summary>
		/// Gets the width of the drawn layer geometry.
		/// </summary>
		public float GetDrawWidth()
		{
			return drawWidth;
		}

		/// <summary>
		/// Gets the line style of the drawn layer geometry.
		/// </summary>
		public DashStyle GetDrawStyle()
		{
			return drawStyle;
		}

		public float[] GetDrawDashPattern()
		{
			return drawDashPattern;
		}

		/// <summary>
		/// Gets the color used to draw the layer label.
		/// </summary>
		public Color GetLabelColor()
		{
			return labelColor;
		}

		/// <summary>
		/// Gets the color used to draw the highlighted layer label.
		/// </summary>
		public Color GetLabelHighlightColor()
		{
			return labelHighlightColor;
		}

		/// <summary>
		/// Gets the color used to print the label halo.
		/// </summary>
		public Color GetLabelHalo()
		{
			return labelHalo;
		}

		/// <summary>
		/// Gets the font settings to be apllied, including font name, size, style, and other attributes.
		/// </summary>
		public Font GetLabelFont()
		{
			return labelFont;
		}

		/// <summary>
		/// Gets the specified annotation text content defined by the applied set of metadata labels.
		/// </summary>
		public LayerLabelContent GetLabelContent()
		{
			return labelContent;
		}

		/// <summary>
		/// Gets the value between 0 and 1 specifying the opacity of the <c>Layer</c>.
		/// </summary>
		public float GetOpacity()
		{
			return opacity;
		}

		/// <summary>
		/// Gets the default font style for the specified drawEntity type.
		/// </summary>
		public static Font GetDefaultFontStyle(Type drawEntityType)
		{
			// Returns null for any entity type not listed below, so callers must handle a missing
			// font.
			Font newFont = null;
			
			if (drawEntityType == typeof(DrawPoint))
				newFont = new Font(FontFamily.GenericMonospace, 9.0F, FontStyle.Regular);
			else if (drawEntityType == typeof(DrawVector))
				newFont = new Font(FontFamily.GenericMonospace, 8.0F, FontStyle.Italic);
			else if (drawEntityType == typeof(DrawLine) || drawEntityType == typeof(DrawObservationLine))
				newFont = new Font(FontFamily.GenericMonospace, 8.0F, FontStyle.Italic);
			else if (drawEntityType == typeof(DrawTriangle))
				newFont = new Font(FontFamily.GenericMonospace, 8.0F, FontStyle.Regular);
			else if (drawEntityType == typeof(DrawEllipse))
				newFont = new Font(FontFamily.GenericMonospace, 8.0F, FontStyle.Italic);
			else if (drawEntityType == typeof(DrawRectangle))
				newFont = new Font(FontFamily.GenericMonospace, 8.0F, FontStyle.Italic);

			return newFont;
		}

		/// <summary>
		/// Style and pattern are set together, since a custom dash pattern only applies with the
		/// matching dash style.
		/// </summary>
		public void SetDrawStyle(DashStyle drawStyle, float[] drawDashPattern)
		{
			this.drawStyle = drawStyle;
			this.drawDashPattern = drawDashPattern;
		}

		#endregion

		#region SUBCLASSES/ENUMS

		/// <summary>
		/// Specifies the metadata fields rendered along a <c>Layer</c> of the <c>DrawingView</c>.
		/// </summary>
		[Serializable]
		public enum LayerLabelValue
		{
			None = 0,
			Ident = 1,
			/// <summary>
			/// The values are grouped by tens: 1 for identity, the 11s for location and the 21s for
			/// vector fields. Because this is a serializable enum, existing numbers must stay the
			/// same.
			/// </summary>
			LocationXY = 11, LocationXYZ = 12, LocationZ = 13,
			VectorXY = 21, VectorXYZ = 22, VectorZ = 23, VectorLength2D = 24, VectorLength3D = 25
		}

		/// <summary>
		/// Specifies the format of a metadata value rendered along the layer label.
		/// </summary>
		[Serializable]
		public enum DataUnit
		{
			Undefined = 0,
			km = 1,
			m = 2,
			cm = 3,
			mm = 4
		}

		[Serializable]
		public class LayerLabelContent
		{
			public LayerLabelValue labelValue;
			public DataUnit labelUnit;
			public string labelValueFormat;

			public LayerLabelContent(LayerLabelValue labelValue)
			{
				this.labelValue = labelValue;
				this.labelUnit = DataUnit.Undefined;
				// The default format uses thousands separators with no decimals. For example,
				// 12345.6 is shown as "12,346".
				this.labelValueFormat = "#,##0";
			}

			public LayerLabelContent(LayerLabelValue labelValue, DataUnit labelUnit)
			{
				this.labelValue = labelValue;
				this.labelUnit = labelUnit;
				this.labelValueFormat = "#,##0";
			}

			public LayerLabelContent(LayerLabelValue labelValue, DataUnit labelUnit, string labelValueFormat)
			{
				this.labelValue = labelValue;
				this.labelUnit = labelUnit;
				this.labelValueFormat = labelValueFormat;
			}
		}

		#endregion
	}
}
