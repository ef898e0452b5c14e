
/*
 * Contract for a main window that stores a ParametersWindow, opens a dataset from LnausSettings
 * with success returned as bool, and shows settings.
 */
using System.Windows.Forms;


namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    public interface MainFormAbstract
    {
        ParametersWindow GetParamWindow();
        void SetParamWindow(ParametersWindow form);

        bool OpenDataset(LnausSettings settings, bool readOnly);

        void SetSettingsToGui(LnausSettings settings, bool compareWithLocalTemplate);
    }
}
