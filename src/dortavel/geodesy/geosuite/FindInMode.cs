/*
 * Names the scopes a search can cover, from a selection up to all files.
 */
namespace dortavel.geodesy.geosuite {
    public enum FindInMode {
        CurrentFile,
        CurrentColumn,
        CurrentSelection,
        LineType,
        AllFiles,
    }
}
