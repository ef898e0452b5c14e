using System;
using System.Collections.Generic;

namespace dortavel.geodesy.drawing
{
    /// <summary>
    /// A set of drawing entities of one type, which becomes one layer when the drawing file is
    /// added to the graphical view. A null style takes a colour from the view's colour scheme.
    /// </summary>
    [Serializable]
    public class DrawEntityCollection
    {
        public string Name { get; private set; }
        public string Label { get; private set; }
        public Type Geometry { get; private set; }
        public bool Visible { get; private set; }
        public LayerStyle Style { get; private set; }
        public List<DrawEntity> Entities { get; private set; }

        public DrawEntityCollection(string name, string label, Type geometry, bool visible, LayerStyle style)
        {
            Name = name;
            Label = label;
            Geometry = geometry;
            Visible = visible;
            Style = style;
            Entities = new List<DrawEntity>();
        }

        public void Add(DrawEntity entity)
        {
            Entities.Add(entity);
        }
    }

    /// <summary>
    /// A drawing saved by a calculation (".gsd" file): a title and its entity collections. It is
    /// written and read with the drawing's binary serialization.
    /// </summary>
    [Serializable]
    public class DrawingFile
    {
        public string Name { get; private set; }
        public string Title { get; private set; }
        public List<DrawEntityCollection> Collections { get; private set; }

        public DrawingFile(string filename, string title)
        {
            Name = filename;
            Title = title;
            Collections = new List<DrawEntityCollection>();
        }

        public void Add(DrawEntityCollection collection)
        {
            Collections.Add(collection);
        }

        public static void SaveToFile(string filename, ref DrawingFile drawingFile)
        {
            Serialization.SetSettingToFile<DrawingFile>(filename, drawingFile);
        }

        /// <summary>
        /// Returns null when the file is missing or cannot be read.
        /// </summary>
        public static DrawingFile LoadFromFile(string filename)
        {
            return Serialization.GetSettingFromFile<DrawingFile>(filename);
        }
    }
}
