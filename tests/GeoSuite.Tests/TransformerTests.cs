/*
 * Checks that transformer settings and favourites survive a save and reload through per-name .dat
 * files, using a fresh temporary settings directory that is reset and deleted in the finally
 * block. It also drives private save and delete handlers of the TRANSINT window by reflection, to
 * check which files remain and that the favourites list empties. A second test checks that Execute
 * raises warning events with type, importance and object id, and that a clone shares the settings
 * and pre-run warnings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.geosuite.transformer.transint;
using MainForm = dortavel.geodesy.geosuite.transformer.transint.MainForm;
using Xunit;

namespace GeoSuite.Tests
{
    public class TransformerTests
    {
        [Fact]
        public void DatasetAndFavoritesSurviveSaveAndLoad()
        {
            // A unique folder per run keeps files from other runs out of the exact .dat listing
            // asserted below.
            string dir = Path.Combine(Path.GetTempPath(), "geosuite-datasets-" + Guid.NewGuid().ToString("N"));
            // This is set before any Serialization call, so every file below is written into dir.
            dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.DirSettings = dir;
            try
            {
                var settings = new ReframeSettings { InputPlaFrame = ReframeSettings.PlanimetricFrame.LV95, OutputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_D, GenerateDifferencesFile = true };
                settings.SetDatasetName("Bern");
                Serialization.SetSettingToFile<TransformerSettings>("Bern", settings);
                Assert.True(File.Exists(Path.Combine(dir, "Bern.dat")));

                TransformerSettings loaded = Serialization.GetSettingFromFile<TransformerSettings>("Bern");
                Assert.IsType<ReframeSettings>(loaded);
                // IsType shows the concrete ReframeSettings comes back although the base type was
                // requested, and CompareTo returning 0 means the loaded values match the saved
                // ones.
                Assert.Equal(0, loaded.CompareTo(settings));
                Assert.Equal("Bern", loaded.GetDatasetName());
                Assert.Equal(typeof(ReframeTransformer), loaded.GetTransformerType());
                // A name with no file gives null rather than an exception.
                Assert.Null(Serialization.GetSettingFromFile<TransformerSettings>("Missing"));

                // Favourites of all modules share one file; each module lists its own
                var reframe = new ReframeTransformer(settings);
                reframe.AddFavorite(new Favorite("LV95 to ETRF93", settings));
                reframe.AddFavorite(new Favorite("Helmert", new TransintSettings()));
                // Removing a name that was never added returns false.
                Assert.False(reframe.RemoveFavorite("none"));
                // Both favourites go into one Hashtable file named Favorites; new transformers
                // read it back, and each lists only the favourite whose settings belong to its
                // module.
                Serialization.SetSettingToFile<Hashtable>("Favorites", reframe.Favorites);

                var again = new ReframeTransformer();
                Assert.Equal(new[] { "LV95 to ETRF93" }, Array.ConvertAll(again.GetFavorites(), f => f.Name));
                Assert.Equal(0, again.GetFavoriteByName("LV95 to ETRF93").TransformerSettings.CompareTo(settings));
                Assert.Equal(new[] { "Helmert" }, Array.ConvertAll(new TransintTransformer().GetFavorites(), f => f.Name));

                // TRANSINT's window: a second Save-as under a new name replaces the first dataset without a delete error,
                // and deleting the selected favourite empties the list
                var transint = new TransintTransformer { TransintSettings = new TransintSettings() };
                // The constructor is non-public, so it is reached by reflection with the
                // transformer, the language "en" and false.
                var main = (MainForm)Activator.CreateInstance(typeof(MainForm), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { transint, "en", false }, null);
                // Invokes a private instance method of the window by name.
                Func<string, object[], object> call = (name, args) => typeof(MainForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, args);
                // SaveDataset is called through LtopNetworkTests.Answering, and its result must
                // equal true with an empty string.
                Assert.Equal(new object[] { true, "" }, LtopNetworkTests.Answering(() => call("SaveDataset", new object[] { "First", false, null })));
                Assert.Equal(new object[] { true, "" }, LtopNetworkTests.Answering(() => call("SaveDataset", new object[] { "Second", false, null })));
                // After the second save the directory holds Second.dat but no First.dat. The names
                // are sorted because Directory.GetFiles gives no fixed order.
                Assert.Equal(new[] { "Bern.dat", "Favorites.dat", "Second.dat" }, Array.ConvertAll(Directory.GetFiles(dir, "*.dat"), Path.GetFileName).OrderBy(f => f));
                var favorites = (ToolStripComboBox)typeof(MainForm).GetField("tsFavList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                favorites.Items.Add("Helmert");
                favorites.Enabled = false;
                favorites.SelectedIndex = 0;
                favorites.Enabled = true;
                // The private click handler is called directly, with a null sender.
                call("tsFavDel_Click", new object[] { null, EventArgs.Empty });
                Assert.Empty(favorites.Items);
                main.Dispose();

                // A settings file holding a type that no settings hold is not loaded
                Serialization.SetSettingToFile<Hashtable>("Other", new Hashtable { { "a", new Version(1, 0) } });
                // The file is written, but reading it back gives null because it holds a Version.
                Assert.Null(Serialization.GetSettingFromFile<Hashtable>("Other"));
            }
            finally
            {
                // An empty value is restored so later tests do not write into the deleted folder.
                dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.DirSettings = "";
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void WarningEventsCarryTypeImportanceAndObject()
        {
            // The input and output plan frames are both LV95, with LHN95 heights requested, so the
            // height checks apply.
            var transformer = new ReframeTransformer(new ReframeSettings { InputPlaFrame = ReframeSettings.PlanimetricFrame.LV95, OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV95, OutputAltFrame = ReframeSettings.AltimetricFrame.LHN95 });
            var warnings = new List<Transformer.TransformerWarningEventArgs>();
            // The sender must be the transformer itself.
            transformer.ExecutionWarning += (s, e) => { Assert.Same(transformer, s); warnings.Add(e); };
            Point output;
            // Id 7 (an empty point) gives the first warning, id 8 with true gives none since only
            // two are counted, and id 9 has coordinates but no height.
            transformer.Execute(new Point(), 7, false, out output);
            transformer.Execute(new Point(), 8, true, out output);
            transformer.Execute(new Point(2600000.0, 1200000.0), 9, false, out output);

            Assert.Equal(2, warnings.Count);
            Assert.Equal(MessageType.GeometryMissing, warnings[0].WarningType);
            Assert.Equal(MessageImportance.Error, warnings[0].WarningImportance);
            Assert.Equal(7, warnings[0].FileObjectId);
            Assert.False(string.IsNullOrEmpty(warnings[0].Message));
            // heights are to be transformed but the point has none
            Assert.Equal(MessageType.AltimetryMissing, warnings[1].WarningType);
            Assert.Equal(9, warnings[1].FileObjectId);

            // A clone keeps the settings and the warnings found before the run
            var before = new[] { new WarningMessage(MessageType.PlanimetryMissing, "no coordinates", "in.koo", MessageSource.Input) };
            transformer.SetPreProcessingWarnings(before);
            // Assert.Same shows the clone shares the settings and warning array rather than
            // copying them.
            Transformer clone = transformer.Clone();
            Assert.Same(transformer.TransformerSettings, clone.TransformerSettings);
            Assert.Same(before, clone.PreProcessingWarnings);
            // ToString gives the module name.
            Assert.Equal("REFRAME", clone.ToString());
        }
    }
}
