using System;
using System.Xml;

namespace dortavel.geodesy.geosuite.transformer {
    /// <summary>
    /// All public TransformerSettings methods, including the IComparable members too.
    /// </summary>
    public interface TransSettingsAbstract {

        /// <summary>
        /// Gets the name of the dataset.
        /// </summary>
        /// <returns>The name of the dataset.</returns>
        /// <example>none available</example>
        string GetDatasetName();

        /// <summary>
        /// Sets the name of the dataset. Use with caution as the name is used to save settings into the
        /// configuration file.
        /// </summary>
        /// <param name="datasetName">The settings dataset name.</param>
        /// <example>none available</example>
        void SetDatasetName(string datasetName);

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance. </param>
        /// <returns>Returns 0 if the current instance precedes obj; 1 if the current instance follows obj; otherwise 0.</returns>
        /// <exception cref="T:System.ArgumentException"> obj is not the same type as this instance. </exception>
        /// <example>none available</example>
        int CompareTo(object obj);

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the transformer parameters. This can be written to log file.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <example>none available</example>
        string ToString();

        /// <summary>
        /// Gets the compatible transformer type.
        /// </summary>
        /// <returns>The compatible transformer type.</returns>
        /// <example>none available</example>
        Type GetTransformerType();

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the transformer parameters. This can be written to log file.
        /// </summary>
        /// <param name="padLeft">The spaces before each string item.</param>
        /// <param name="lineWidth">The width allowed for each line.</param>
        /// <param name="writeFullPaths">Writes file paths with drive letters or not (paths in UNC)</param>
        /// <returns>
        /// The reference to the generated string.
        /// </returns>
        /// <example>none available</example>
        string ToDetailedString(int padLeft, int lineWidth, bool writeFullPaths);


        /// <summary>
        /// Returns the informations as Xml
        /// </summary>
        /// <returns>XmlNode containing all settings.</returns>
        XmlNode ToXml();


        double[] GetCoordinatesOffset();
    }

}
