namespace dortavel.geodesy.geosuite.transformer {
    /// <summary>
    /// enumeration of different message importance levels
    /// </summary>
    public enum MessageImportance {
        /// <summary>
        /// Lower values are more severe, so Error (0) sorts ahead of Warning and Information.
        /// </summary>
        Error = 0,                  // error
        Warning = 1,                // warning
        Information = 2            // information or success message
    }

    /// <summary>
    /// enumeration of different module sources for messages
    /// </summary>
    public enum MessageSource {
        /// <summary>
        /// Open and Import are separate values even though both describe the import/open module, so
        /// comparisons must treat them as different sources.
        /// </summary>
        Unknown = 0,        // message without module reference
        Open = 1,            // messages regarding import/open module
        Import = 2,         // messages regarding import/open module
        Input = 3,          // messages regarding input values
        Processing = 4,     // messages regarding calcution module
        Save = 5,           // messages regarding save module
        Export = 6,         // messages regarding export module
    }

    /// <summary>
    /// enumeration of different message types
    /// </summary>
    public enum MessageType {
        Unknown = 0,

        /// <summary>
        /// Members are grouped by tens (value, metadata, reference frame, geometry, file,
        /// limitation, calculation, outcome), so each group can grow without renumbering the
        /// others.
        /// </summary>
        ValueOutOfBounds = 1,       // value out of allowed bounds (e.g. input fomat for input file, params format for data set files)
        ValueNotAllowed = 2,        // value not according to definition (e.g projection)
        ValueMissing = 3,           // value missing in file
        ObjectNotFound = 4,         // referenced object not found in file
        Duplicate = 5,              // double entry in file
        ValuesConflict = 6,         // projection vs x/y coordinates thus projected or geographical value 
        
        MetadataMissing = 11,       // mandatory metadata informations (e.g. CH1903/LV03) missing in file (e.g. DXF, LTOP)
        MetadataError = 12,         // metadata informations could not be handled and returned non-sense values
        
        PlanimetryReferenceFrameMissing = 21,   // missing coordinate datum reference in file (e.g. coordFile)
        AltimetryReferenceFrameMissing = 22,    // missing elevation datum reference in file (e.g. coordFile)
        
        GeometryMissing = 31,   // missing geometry informations in file
        PlanimetryMissing = 32, // missing planimetric informations in file
        AltimetryMissing = 33,  // missing altimetric informations in file
        PointNotFound = 34, // informations about a point is missing
        LineMissing = 35,   // no line was found though expected (e.g. in DXF line file)
        
        FileAccessError = 41,   // impossible to access the file (i.e. read and/or write)
        FileFormatError = 42,   // impossible to import file due to wrong file format (e.g. input is no ascii file, tried to open binary file)
        FileContentError = 43,  // file contained invalid informations which could not be processed
        InternalResourceMissing = 44,   // missing basic file resources such as icons
        /// <summary>
        /// FileRestored and FileSaved belong to the file group although they report an outcome
        /// rather than a failure.
        /// </summary>
        FileRestored = 45,  // backup file has been loaded because file could no longer be opened
        FileSaved = 46, // settings file has been saved
        
        SoftwareLimitation = 51,    // limitation out of the control of the user (e.g. evaluation mode)
        OutOfMemory = 52,   // impossible to store values in memory space of the software
        
        CalculationNotPossible = 61,    // impossible to calculate due to insufficient parameters
        CalculationProblem = 62,    // calculation error
        CalculationParameter = 63,   // IllConditioned Warning
        // success
        OperationSuccessfull = 100, // indicates that an operation was successful
        /// <summary>
        /// OperationCancelled is grouped with the outcome codes, not the error groups.
        /// </summary>
        OperationCancelled = 101    // indicates that user cancelled the operation
    }


}   // namespace
