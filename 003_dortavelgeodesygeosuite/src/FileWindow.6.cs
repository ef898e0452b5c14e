using System.Windows.Forms;
using dortavel.geodesy.geosuite.directorywatcher;
using dortavel.geodesy.geosuite.fileprocessor.exceptions;
using dortavel.geodesy.geosuite.fileprocessor.readers.artbox;
using dortavel.geodesy.geosuite.fileprocessor.readers.lev95;
using dortavel.geodesy.geosuite.fileprocessor.writers;
using WeifenLuo.WinFormsUI.Docking;
using System.IO;
using dortavel.geodesy.geosuite.fileprocessor.writers.ttfwriter;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.classes.configuration;
using dortavel.geodesy.geosuite.transformer.classes.inputmodel;
using dortavel.geodesy.geosuite.transformer.classes.transformationmodel;
using dortavel.geodesy.geosuite.transformer.datatransfer.formater;
using dortavel.geodesy.geosuite.transformer.freelibraries.XlsHelper;
using dortavel.geodesy.geosuite.transformer.hydro;
using dortavel.geodesy.geosuite.transformer.transformationMethods.calculation;
using dortavel.geodesy.geosuite.utils;
using GeoSuiteResources = dortavel.geodesy.geosuite.common.gui.GeoSuiteResources;
using LangKeys = dortavel.geodesy.geosuite.common.gui.LangKeys;
using dortavel.geodesy.geosuite.fileprocessor;
using dortavel.geodesy.geosuite.fileprocessor.l03;
using dortavel.geodesy.geosuite.transformer.charts;
using System.Windows.Forms.PropertyGridInternal;
using Message = dortavel.geodesy.geosuite.fileprocessor.readers.lev95.points.Message;
using FileAttributes = System.IO.FileAttributes;

using TTF_2m1;
using TTF_2m2;
using TTF_2m3;
using dortavel.geodesy.geosuite.fileprocessor.DataStructures.ParFields;
using dortavel.geodesy.geosuite.transformer.classes.logging;

namespace dortavel.geodesy.geosuite
{
    public partial class FileWindow : DockContent
    {
        /// <summary>
        /// This delegate enables asynchronous calls for enabling
        /// the file notifications on a FileWindow control.
        /// </summary>
        private delegate void EnableFileNotificationsCallback(object param);

        /// <summary>
        /// This delegate enables asynchronous calls for opening
        /// the other file windows.
        /// </summary>
        private delegate void OpenFileCallback(string filename);

        /// <summary>
        /// This delegate enables asynchronous calls for setting
        /// the text property on a FileWindow control.
        /// </summary>
        private delegate void SetFormTextCallback(string text);

    }
}
