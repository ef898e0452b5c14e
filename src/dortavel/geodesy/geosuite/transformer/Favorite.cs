/*
 * Serializable pairing of a display name with a TransformerSettings instance, both fixed at
 * construction and exposed read-only.
 */
using System;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite.transformer
{
  [Serializable]
  public class Favorite
  {
    private string _name;
    private TransformerSettings _settings;

    public string Name
    {
      get
      {
        return this._name;
      }
    }

    public TransformerSettings TransformerSettings
    {
      get
      {
        return this._settings;
      }
    }

    /// <summary>
    /// The private parameterless constructor keeps outside code from creating a favorite without a
    /// name and settings.
    /// </summary>
    private Favorite()
    {
    }

    public Favorite(string name, TransformerSettings settings)
    {
      this._name = name;
      this._settings = settings;
    }
  }
}
