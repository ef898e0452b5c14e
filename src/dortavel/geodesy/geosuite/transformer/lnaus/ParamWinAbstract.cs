
/*
 * Contract to read LnausSettings from a window's controls, with or without a bool flag, and write
 * settings back.
 */
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    public interface ParamWinAbstract
    {
        LnausSettings GetSettingsFromGui();
        LnausSettings GetSettingsFromGui(bool updateOptCheckBoxes);
        void SetSettingsToGui(LnausSettings settings);
    }
}
