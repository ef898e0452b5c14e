namespace dortavel.geodesy.geosuite.CoolPrintPreview
{
    /// <summary>
    /// Available print zoom modes.
    /// </summary>
    internal enum ZoomMode
    {
        /// <summary>
        /// ActualSize.
        /// </summary>
        ActualSize = 0,
        /// <summary>
        /// FullPage.
        /// </summary>
        FullPage,
        /// <summary>
        /// PageWidth.
        /// </summary>
        PageWidth,
        /// <summary>
        /// TwoPages.
        /// </summary>
        TwoPages,
        /// <summary>
        /// Custom.
        /// </summary>
        Custom
    }
}
