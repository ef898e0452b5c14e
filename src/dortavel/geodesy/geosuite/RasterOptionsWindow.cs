/*
 * Lists the raster images to process, checks them for problems, lets the user pick one of three
 * metadata transformation modes plus options, and turns that choice into a
 * RasterTransformationSettings. The caller builds the form with a transformer and passes file
 * names to SetSettingsToGui. That builds the definitions and runs LoadImages, which parses each
 * image, gathers resolution, size and frame statistics, sets the warning flags, picks a default
 * mode and computes the mosaic center. The Load handler wires the list columns, btnOk_Click checks
 * the flags and the shift input, and GetSettingsFromGui is then called once per image file.
 * Whether the transformer is a ReframeTransformer decides if the global shift comes from the
 * planimetric frames or from the two shift boxes.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.formats;
using dortavel.geodesy.geosuite.transformer.reframe;

#endregion

namespace dortavel.geodesy.geosuite
{
    /// <summary>
    /// This class extends Windows Form.
    /// This form is associated with the Raster reframe tool.
    /// </summary>
    public partial class RasterOptionsWindow : Form
    {
        /// <summary>
        /// Instance of the transformer.
        /// </summary>
        private readonly Transformer _transformer;

        /// <summary>
        /// raster image definitions
        /// </summary>
        private readonly List<RasterImageDefinition> _imageDefinitions = new List<RasterImageDefinition>();

        /// <summary>
        /// image mosaic center
        /// </summary>
        private double[] _imageMosaicCenter = {0.0, 0.0};

        /// <summary>
        /// default image size
        /// </summary>
        private int[] _defaultImageSize = {0, 0};

        /// <summary>
        /// constant shift
        /// </summary>
        private double[] _constantShift = {2000000.0, 1000000.0};

        /// <summary>
        /// flagfor image error
        /// </summary>
        private bool _errorImageError;

        /// <summary>
        /// flag for image size
        /// </summary>
        private bool _errorImageSizeUnknown;

        /// <summary>
        /// flag for image sizes (various size)
        /// </summary>
        private bool _errorImageVariousSizes;

        /// <summary>
        /// flag for images resolution (various resolutions)
        /// </summary>
        private bool _errorImageVariousRes;

        /// <summary>
        /// flag for images frames (various frames)
        /// </summary>
        private bool _errorImageVariousFrames;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="transformer">transformer instance</param>
        public RasterOptionsWindow(Transformer transformer)
        {
            //
            // Required for Windows Form Designer support
            //

            InitializeComponent();

            _transformer = transformer;
            MainForm.UpdateUI(this);

            //			
            // set help file
            //

            help.HelpNamespace = Program.GetHelpFile();

            // For a ReframeTransformer the shift label is fixed and the shift boxes are hidden,
            // because GetSettingsFromGui derives the shift from the frames. Any other transformer
            // keeps the boxes, which stay disabled until global mosaic is checked.
            if (transformer.GetType() == typeof (ReframeTransformer))
            {
                // reframe transformer: shift = 2000000 / 1000000 = default
                txtShiftValues.Text = "+2'000'000 / +1'000'000 m";
                // Hiding the boxes also matters to btnOk_Click, which tests
                // txtGlobalShiftE.Visible to decide whether shift input must be validated.
                txtGlobalShiftE.Visible = false;
                txtGlobalShiftN.Visible = false;
            }
            else
            {
                // fineltra: not selectable
                txtShiftValues.Text = "+dE / +dN";
            }
        }

        /// <summary>
        /// Set settings to GUI library.
        /// </summary>
        /// <param name="imageFiles">list of image files</param>
        internal void SetSettingsToGui(string[] imageFiles)
        {
            // The definitions are rebuilt from scratch, so a second call discards images parsed
            // earlier. The list keeps the order of imageFiles, and that order gives the Id column
            // its numbers.
            _imageDefinitions.Clear();
            foreach (var f in imageFiles)
            {
                _imageDefinitions.Add(new RasterImageDefinition(f));
            }
            // LoadImages must run after the list is filled. It sets the mode, flags and mosaic
            // center that GetSettingsFromGui and btnOk_Click read later.
            LoadImages();
        }

        /// <summary>
        /// Get settings from GUI library.
        /// </summary>
        /// <param name="imageFilename">image filename</param>
        /// <returns>transformation settings</returns>
        internal RasterTransformationSettings GetSettingsFromGui(string imageFilename)
        {
            // selected raster transformation mode
            var transMode = RasterTransformationSettings.RasterTransformationMode.Single;
            // Single is the fallback. The three radios sit in the same container, so at most one
            // mosaic check can be true.
            if (radModeLocalMosaic.Checked)
            {
                transMode = RasterTransformationSettings.RasterTransformationMode.LocalMosaic;
            }
            else if (radModeGlobalMosaic.Checked)
            {
                transMode = RasterTransformationSettings.RasterTransformationMode.GlobalMosaic;
            }

            // selected image
            RasterImageDefinition imageDefinition = null;
            // Names are compared case-insensitively after lowering in the invariant culture. If no
            // definition matches, imageDefinition stays null and is passed as null into the
            // settings.
            for (var i = 0; i < _imageDefinitions.Count; i++)
            {
                if (_imageDefinitions[i].Filename.ToLowerInvariant().CompareTo(imageFilename.ToLowerInvariant()) == 0)
                {
                    imageDefinition = _imageDefinitions[i];
                    break;
                }
            }

            if (radModeGlobalMosaic.Checked)
            {
                // calculate default shift according to selected input/output planimetric frames (reframe)
                if (_transformer.GetType() == typeof(ReframeTransformer))
                {
                    // The frames read here are the input and output frames currently set on the
                    // transformer, not the frames detected in the images.
                    var reframeSettings = (ReframeSettings)_transformer.TransformerSettings;
                    // If the input frame matches but the output frame matches no branch,
                    // _constantShift stays at zero.
                    _constantShift = new[] { 0.0, 0.0 };
                    if ((reframeSettings).InputPlaFrame == ReframeSettings.PlanimetricFrame.LV03_C)
                    {
                        if ((reframeSettings).OutputPlaFrame == ReframeSettings.PlanimetricFrame.LV03_M)
                        {
                            // Each pair is east, then north. The reverse direction uses the
                            // negated pair. The LV03_C to LV95 pair is the sum of the other two
                            // steps: 600000 + 2000000 = 2600000 and 200000 + 1000000 = 1200000.
                            _constantShift = new[] { 600000.0, 200000.0 };
                        }
                        else if ((reframeSettings).OutputPlaFrame == ReframeSettings.PlanimetricFrame.LV95)
                        {
                            _constantShift = new[] { 2600000.0, 1200000.0 };
                        }
                    }
                    else if ((reframeSettings).InputPlaFrame == ReframeSettings.PlanimetricFrame.LV03_M)
                    {
                        if ((reframeSettings).OutputPlaFrame == ReframeSettings.PlanimetricFrame.LV03_C)
                        {
                            _constantShift = new[] { -600000.0, -200000.0 };
                        }
                        else if ((reframeSettings).OutputPlaFrame == ReframeSettings.PlanimetricFrame.LV95)
                        {
                            _constantShift = new[] { 2000000.0, 1000000.0 };
                        }
                    }
                    else if ((reframeSettings).InputPlaFrame == ReframeSettings.PlanimetricFrame.LV95)
                    {
                        if ((reframeSettings).OutputPlaFrame == ReframeSettings.PlanimetricFrame.LV03_M)
                        {
                            _constantShift = new[] { -2000000.0, -1000000.0 };
                        }
                        else if ((reframeSettings).OutputPlaFrame == ReframeSettings.PlanimetricFrame.LV03_C)
                        {
                            _constantShift = new[] { -2600000.0, -1200000.0 };
                        }
                    }
                    else
                    {
                        // An input frame outside the three listed also yields a zero shift.
                        _constantShift = new[] { 0.0, 0.0 };
                    }
                }
                // shift values from text boxes (fineltra)
                else
                {
                    double shiftE = 0.0;
                    double shiftN = 0.0;

                    // TryParse leaves 0 on failure, so unparsable text gives a zero shift here.
                    // btnOk_Click rejects such text before the dialog can close with OK.
                    double.TryParse(txtGlobalShiftE.Text, out shiftE);
                    double.TryParse(txtGlobalShiftN.Text, out shiftN);

                    _constantShift = new[] { shiftE, shiftN };
                }
            }
            else
            {
                // N.A.
                _constantShift = new[] { double.NaN, double.NaN };
            }

            // Outside global mosaic both shift values are NaN. Every path overwrites
            // _constantShift, so its initial value is never passed on. The center array is the one
            // LoadImages filled, or the one given to SetMosaicCenter.
            RasterTransformationSettings transSettings =
                new RasterTransformationSettings(imageDefinition, transMode, _imageMosaicCenter, _constantShift,
                                                 chkCopyImageOutput.Checked, chkRoundToPixelSize.Checked);
            return transSettings;
        }

        /// <summary>
        /// Lock single mode.
        /// </summary>
        /// <param name="lockSingle">lock single mode</param>
        internal void LockSingleMode(bool lockSingle)
        {
            // Locking forces single mode and disables both mosaic radios with their labels.
            // Unlocking enables both mosaic choices without looking at the image count. So
            // whichever runs last, this method or LoadImages, decides whether local mosaic is
            // enabled.
            if (lockSingle)
            {
                radModeSingle.Checked = true;
                radModeLocalMosaic.Enabled = false;
                lblModeLocalMosaic.Enabled = false;
                radModeGlobalMosaic.Enabled = false;
                lblModeGlobalMosaic.Enabled = false;
            }
            else
            {
                radModeLocalMosaic.Enabled = true;
                lblModeLocalMosaic.Enabled = true;
                radModeGlobalMosaic.Enabled = true;
                lblModeGlobalMosaic.Enabled = true;
            }
        }

        /// <summary>
        /// Set mode.
        /// </summary>
        /// <param name="transMode">trans mode</param>
        internal void SetMode(int transMode)
        {
            // Codes 1, 2 and 3 select single, local and global mosaic; any other value leaves the
            // selection unchanged. A change of the global radio fires
            // radModeGlobalMosaic_CheckedChanged, which enables or disables the shift boxes.
            if (transMode == 1)
            {
                radModeSingle.Checked = true;
            }
            else if (transMode == 2)
            {
                radModeLocalMosaic.Checked = true;
            }
            else if (transMode == 3)
            {
                radModeGlobalMosaic.Checked = true;
            }
        }

        /// <summary>
        /// Set mosaic center.
        /// </summary>
        /// <param name="mosaicCenterCoords">mosaic center coords</param>
        internal void SetMosaicCenter(double[] mosaicCenterCoords)
        {
            // The array is kept by reference, so the next LoadImages writes its averages into this
            // same array.
            _imageMosaicCenter = mosaicCenterCoords;
        }

        /// <summary>
        /// Set rounding to pixel size.
        /// </summary>
        /// <param name="roundToPixelSize">round to pixel size</param>
        internal void SetRoundingToPixelSize(bool roundToPixelSize)
        {
            chkRoundToPixelSize.Checked = roundToPixelSize;
        }

        /// <summary>
        /// First resets every warning flag. Then it walks all definitions once, collecting the min
        /// and max of resolution, width and height, the sums of centers and upper-left corners, a
        /// count per detected frame and a count of world files. Afterwards it refreshes the list,
        /// labels and default mode, computes the mosaic center, sets the frame flag, and may give
        /// images without a size the largest known size.
        /// </summary>
        private void LoadImages()
        {
            _errorImageError = false;
            _errorImageSizeUnknown = false;
            _errorImageVariousSizes = false;
            _errorImageVariousRes = false;
            _errorImageVariousFrames = false;

            // Local mosaic needs at least two images.
            radModeLocalMosaic.Enabled = _imageDefinitions.Count > 1;
            lblModeLocalMosaic.Enabled = _imageDefinitions.Count > 1;

            var unknownSize = false;

            // -1 marks "no value yet", so the first parsed image sets both extremes. If nothing
            // parses, minRes stays -1 and later counts as below 2.0.
            var minRes = -1.0;
            var maxRes = -1.0;
            var minWidth = -1;
            var maxWidth = -1;
            var minHeight = -1;
            var maxHeight = -1;

            var sumXTopLeft = 0.0;
            var sumYTopLeft = 0.0;
            var sumX = 0.0;
            var sumY = 0.0;

            // seenImgNoFrameCount counts images that received the manual default size. parsedCount
            // counts parsed images and is the divisor for the mosaic center.
            var seenImgNoFrameCount = 0;
            var parsedCount = 0;
            var seenImgFrame95 = 0;
            var seenImgFrame03 = 0;
            var seenImgFrame63 = 0;
            var seenImgTfw = 0;

            var resRef = -1.0;
            var widthRef = -1.0;
            var heightRef = -1.0;

            for (var i = 0; i < _imageDefinitions.Count; i++)
            {
                var imageDef = _imageDefinitions[i];
                try
                {
                    // create image object from definition
                    RasterImage rasterImage = imageDef.RasterImageObject ??
                                              new RasterImage(imageDef.Filename, default(FileFormatInfo), null);

                    // parse image only if necessary
                    var parseError = false;
                    // An existing image object is reused. It is parsed again when it was never
                    // created, when its size was set manually, or when its width or height is 0.
                    // If ParseImage returns false, the image is left out of all statistics without
                    // raising _errorImageError.
                    if (imageDef.RasterImageObject == null ||
                        imageDef.RasterImageObject.SizeDefinedManually() ||
                        imageDef.RasterImageObject.GetWidth() == 0 ||
                        imageDef.RasterImageObject.GetHeight() == 0)
                    {
                        // get info from image if possible 
                        string error;
                        parseError = !rasterImage.ParseImage(out error);
                    }

                    if (!parseError)
                    {
                        var xsize = rasterImage.GetXSize();
                        var width = rasterImage.GetWidth();
                        var height = rasterImage.GetHeight();

                        // if image size is unknown set default raster image size
                        if (width == 0 || height == 0)
                        {
                            // A zero width or height means the file gave no size, so the manual
                            // default from btnImagesEditSize is applied. While that default is
                            // still 0 x 0 the image is flagged as unknown size; otherwise it adds
                            // to seenImgNoFrameCount.
                            width = _defaultImageSize[0];
                            height = _defaultImageSize[1];
                            rasterImage.SetImageSize(width, height);
                            unknownSize = true;
                            if (width == 0 || height == 0)
                            {
                                _errorImageSizeUnknown = true;
                            }
                            else
                            {
                                seenImgNoFrameCount += 1;
                            }
                        }

                        if (minRes == -1.0 || xsize < minRes)
                        {
                            minRes = xsize;
                        }
                        if (maxRes == -1.0 || xsize > maxRes)
                        {
                            maxRes = xsize;
                        }

                        if (minWidth == -1 || width < minWidth)
                        {
                            minWidth = width;
                        }
                        if (maxWidth == -1 || width > maxWidth)
                        {
                            maxWidth = width;
                        }

                        if (minHeight == -1 || height < minHeight)
                        {
                            minHeight = height;
                        }
                        if (maxHeight == -1 || height > maxHeight)
                        {
                            maxHeight = height;
                        }

                        // Each image is compared only with the one parsed before it, so any change
                        // along the list sets the flag. The first image only sets the reference.
                        if (resRef > -1.0 && xsize != resRef)
                        {
                            _errorImageVariousRes = true;
                        }
                        resRef = xsize;

                        // Size comparisons start only after a positive reference is stored. So 100
                        // x 80 followed by 0 x 0 sets the flag, but 0 x 0 followed by 100 x 80
                        // does not.
                        if (widthRef > 0.0 && width != widthRef)
                        {
                            _errorImageVariousSizes = true;
                        }
                        widthRef = width;
                        if (heightRef > 0.0 && height != heightRef)
                        {
                            _errorImageVariousSizes = true;
                        }
                        heightRef = height;

                        var xcenter = rasterImage.GetXCenter();
                        var ycenter = rasterImage.GetYCenter();
                        var xtopleft = rasterImage.GetXUpperLeft();
                        var ytopleft = rasterImage.GetYUpperLeft();

                        // These sums are divided by parsedCount later to get the mosaic center.
                        sumX += xcenter;
                        sumY += ycenter;
                        sumXTopLeft += xtopleft;
                        sumYTopLeft += ytopleft;
                        parsedCount += 1;

                        // detect planimetric frame
                        switch (ReframeTransformer.DetectPlanimetricFrame(xtopleft, ytopleft))
                        {
                            // An image whose corner lies in none of the three frames adds to no
                            // count. It only changes the frame check if no image matches any
                            // frame.
                            case ReframeSettings.PlanimetricFrame.LV95:
                                seenImgFrame95 += 1;
                                break;
                            case ReframeSettings.PlanimetricFrame.LV03_M:
                                seenImgFrame03 += 1;
                                break;
                            case ReframeSettings.PlanimetricFrame.LV03_C:
                                seenImgFrame63 += 1;
                                break;
                        }

                        if (rasterImage.GetFormatName().CompareTo("WORLDFILE") == 0)
                        {
                            // The world file count enables the copy option and, for images without
                            // a size, decides whether the size button is shown.
                            seenImgTfw += 1;
                        }

                        // set rasterImage
                        _imageDefinitions[i].SetRasterImageObject(ref rasterImage);
                    }
                }
                catch (Exception)
                {
                    // Any exception sets the general error flag, which btnOk_Click reports with
                    // the unknown-size message. The failing image keeps its earlier image object,
                    // if it had one.
                    _errorImageError = true;
                }
            }

            // set source datagridview
            flvImages.ClearObjects();
            // The list is reloaded after every scan so the size, resolution and coordinate columns
            // show the updated image objects.
            flvImages.AddObjects(_imageDefinitions);

            // image size unknown
            if (minWidth == 0 || maxWidth == 0)
            {
                // single/local mode infos
                lblModeSingle.Text = Program.LangResx.GetString("rast_lblModeSingleUpperLeft", Program.Options.LangCulture).Replace("\\n", "\n");
                // A minWidth of 0 means at least one parsed image still has no size, so the texts
                // describing upper-left placement are used and the size button shows only if world
                // files were seen. In the other branch the center texts apply, and the button
                // shows only when the default size was used.
                lblModeLocalMosaic.Text = Program.LangResx.GetString("rast_lblModeLocalMosaicUpperLeft", Program.Options.LangCulture).Replace("\\n", "\n");
                btnImagesEditSize.Visible = seenImgTfw > 0;
            }
            // image size known
            else
            {
                // single/local mode infos
                lblModeSingle.Text = Program.LangResx.GetString("rast_lblModeSingleCenter", Program.Options.LangCulture).Replace("\\n", "\n");
                lblModeLocalMosaic.Text = Program.LangResx.GetString("rast_lblModeLocalMosaicCenter", Program.Options.LangCulture).Replace("\\n", "\n");
                btnImagesEditSize.Visible = unknownSize;
            }

            if (_transformer.GetType() == typeof(ReframeTransformer))
            {
                // Any other transformer cuts the single and local texts before their first blank
                // line, so those resource texts must contain one.
                lblModeGlobalMosaic.Text = Program.LangResx.GetString("rast_lblModeGlobalMosaicFineltra", Program.Options.LangCulture).Replace("\\n", "\n");
            }
            else
            {
                lblModeSingle.Text = lblModeSingle.Text.Substring(0, lblModeSingle.Text.IndexOf("\n\n"));
                lblModeLocalMosaic.Text = lblModeLocalMosaic.Text.Substring(0, lblModeLocalMosaic.Text.IndexOf("\n\n"));

                lblModeGlobalMosaic.Text = Program.LangResx.GetString("rast_lblModeGlobalMosaic", Program.Options.LangCulture).Replace("\\n", "\n");
            }

            // Copying image files is offered only when at least one world file image was seen.
            chkCopyImageOutput.Enabled = seenImgTfw > 0;

            // default setting
            if (!radModeLocalMosaic.Enabled && !radModeGlobalMosaic.Enabled)
            {
                // if one image: set single mode
                radModeSingle.Checked = true;
            }
            else if (minRes < 2.0)
            {
                // if high resolution images (<2mps): set local mode
                if (_imageDefinitions.Count == 1)
                {
                    // Reaching this branch means at least one mosaic radio is enabled. One image
                    // at 0.5 gives single, since local is disabled for one image. Two images at
                    // 0.5 and 2.5 give minRes 0.5 and local mosaic. One image at 10 reaches
                    // global.
                    radModeSingle.Checked = true;
                }
                else
                {
                    radModeLocalMosaic.Checked = true;
                }
            }
            else
            {
                // else global (fineltra)
                radModeGlobalMosaic.Checked = true;
            }

            // compute raster mosaic center
            if (seenImgNoFrameCount > 0)
            {
                // If any image used the manual default size, the center averages upper-left
                // corners instead of centers. For example, centers (600000, 200000) and (602000,
                // 200000) average to (601000, 200000). Math.Max keeps the divisor at least 1, so
                // with no parsed image the center is 0, 0.
                _imageMosaicCenter[0] = sumXTopLeft / Math.Max(parsedCount, 1);
                _imageMosaicCenter[1] = sumYTopLeft / Math.Max(parsedCount, 1);
            }
            else
            {
                _imageMosaicCenter[0] = sumX / Math.Max(parsedCount, 1);
                _imageMosaicCenter[1] = sumY / Math.Max(parsedCount, 1);
            }

            // images summary
            if (_imageDefinitions.Count > 1)
            {
                // The {EAST} and {NORTH} values use the current culture's group separator; for
                // example, 601000 becomes 601,000.0 in an English culture.
                lblImagesSummary.Text =
                    Program.LangResx.GetString("rast_lblImagesSummaryn", Program.Options.LangCulture)
                             .Replace("{NUMBER}", _imageDefinitions.Count.ToString())
                             .Replace("{EAST}", _imageMosaicCenter[0].ToString("#,##0.0"))
                             .Replace("{NORTH}", _imageMosaicCenter[1].ToString("#,##0.0"));
            }
            else
            {
                // A single image gets a fixed summary text without center or count.
                lblImagesSummary.Text = Program.LangResx.GetString("rast_lblImagesSummary1", Program.Options.LangCulture);
            }

            // set image size button
            btnImagesEditSize.Enabled = unknownSize;

            // check images planimetric frame
            if (!((seenImgFrame63 > 0 && seenImgFrame95 == 0 && seenImgFrame03 == 0) ||
                  (seenImgFrame95 > 0 && seenImgFrame63 == 0 && seenImgFrame03 == 0) ||
                  (seenImgFrame03 > 0 && seenImgFrame63 == 0 && seenImgFrame95 == 0)))
            {
                // The flag stays clear only when exactly one of the three frame counts is
                // positive. Mixed frames, or no image in any frame, set it. For example, two LV95
                // images and one LV03_M image set it.
                _errorImageVariousFrames = true;
            }

            // unknown size changed
            if (_errorImageSizeUnknown && !_errorImageVariousSizes && maxWidth > 0 && maxHeight > 0)
            {
                // This runs when some images lack a size and no default exists, no size change was
                // flagged, and a positive size was seen. Zero-size image objects then take
                // maxWidth x maxHeight. For example, 0 x 0 followed by 1000 x 800 gives the first
                // image 1000 x 800. The unknown-size flag then stays set only if that assignment
                // threw.
                var fixSizeError = false;
                foreach (var imageDef in _imageDefinitions)
                {
                    if (imageDef.RasterImageObject != null &&
                        (imageDef.RasterImageObject.GetWidth() == 0 || imageDef.RasterImageObject.GetHeight() == 0))
                    {
                        try
                        {
                            imageDef.RasterImageObject.SetImageSize(maxWidth, maxHeight);
                        }
                        catch (Exception)
                        {
                            fixSizeError = true;
                        }
                    }
                }

                _errorImageSizeUnknown = fixSizeError;
            }
        }

        private void btnImagesEditSize_Click(object sender, EventArgs e)
        {
            var inputBox = new InputBox();
            while (true)
            {
                // The box reopens until the user cancels or enters a valid size. Input is
                // lowercased and split at the first x, so "1000 X 800" gives "1000 " and " 800",
                // that is 1000 by 800. A missing x, a non-numeric part or a non-positive value
                // shows a warning and asks again.
                if (inputBox.ShowDialog(
                    Program.LangResx.GetString("inpu_lblInput_setImageSize", Program.Options.LangCulture).Replace("\\n", "\n"),
                    btnImagesEditSize.Text.TrimEnd('.'), "",
                    false, false) != DialogResult.OK)
                {
                    break;
                }

                var width = 0;
                var height = 0;
                try
                {
                    var values = inputBox.InputText.ToLower().Split(new[] { 'x' }, 2);
                    width = Convert.ToInt32(values[0].Trim());
                    height = Convert.ToInt32(values[1].Trim());
                }
                catch (Exception)
                {
                    // invalid input: size stays 0
                }

                if (width > 0 && height > 0)
                {
                    // A valid size becomes the default for all images without a size, and
                    // LoadImages rescans so that flags, labels and center use it.
                    _defaultImageSize = new[] { width, height };
                    LoadImages();
                    break;
                }

                MessageBox.Show(this,
                                Program.LangResx.GetString("rast_msgImageSizeInputError", Program.Options.LangCulture),
                                btnImagesEditSize.Text.TrimEnd('.'),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Each getter maps a RasterImageDefinition to a cell value. The list runs in virtual mode,
        /// so the getters are called when rows are drawn, and they must be set before rows appear;
        /// the Load handler does that.
        /// </summary>
        private void InitializeFastListView()
        {
            // colImgId
            colImgId.AspectGetter = delegate(object i)
                                        {
                                            // Shows the one-based position in the definition list;
                                            // an object not in the list shows 0.
                                            return 1 +
                                                   _imageDefinitions.IndexOf((RasterImageDefinition)i);
                                        };


            // colImgName
            colImgName.AspectGetter = delegate(object i)
                                          {
                                              return Path.GetFileName(((RasterImageDefinition)i).Filename);
                                          };

            // colImgSize
            colImgSize.AspectGetter = delegate(object i)
            {
                // No image object shows "-". A manual size shows in parentheses, such as (1000 x
                // 800), and a zero size shows the localized unknown text.
                var rasterImage = ((RasterImageDefinition)i).RasterImageObject;
                var rasterImageObjectExists = rasterImage != null;
                if (rasterImageObjectExists == false)
                    return "-";

                var imageSize = rasterImage.GetSize();
                var imageWidth = imageSize.Width;
                var imageHeight = imageSize.Height;
                if (imageWidth > 0 && imageHeight > 0)
                {
                    var size = imageWidth + " x " + imageHeight;
                    if (rasterImage.SizeDefinedManually())
                    {
                        size = "(" + size + ")";
                    }
                    return size;
                }
                return Program.LangResx.GetString("rast_msgColImgSizeUnknown", Program.Options.LangCulture);
            };

            // colImgRes
            colImgRes.AspectGetter = delegate(object i)
            {
                var rasterImage = ((RasterImageDefinition)i).RasterImageObject;
                var rasterImageObjectExists = rasterImage != null;
                if (rasterImageObjectExists == false)
                    return "?";
                // The resolution column shows the raw X pixel size with default formatting.
                return rasterImage.GetXSize().ToString();
            };

            // colImgCoords
            colImgCoords.AspectGetter = delegate(object i)
            {
                var rasterImage = ((RasterImageDefinition)i).RasterImageObject;
                var rasterImageObjectExists = rasterImage != null;
                if (rasterImageObjectExists == false)
                    return "?";
                
                var xcenter = rasterImage.GetXCenter();
                var ycenter = rasterImage.GetYCenter();
                var xtopleft = rasterImage.GetXUpperLeft();
                var ytopleft = rasterImage.GetYUpperLeft();
                // The center is shown when both center coordinates are positive; otherwise the
                // upper-left corner is shown.
                if (xcenter > 0.0 && ycenter > 0.0)
                {
                    return xcenter.ToString("#,##0.0") + " / " + ycenter.ToString("#,##0.0");
                }
                return xtopleft.ToString("#,##0.0") + " / " + ytopleft.ToString("#,##0.0");
            };
        }

        private void RasterOptionsWindow_Load(object sender, EventArgs e)
        {
            // set listview from model
            InitializeFastListView();
        }

        /// <summary>
        /// [Form] Apply events and close window.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Local mosaic gathers all warnings into one message. Yes accepts them and closes with
            // OK, No sets None so the window stays open, and Cancel closes with Cancel. Setting
            // None here overrides the OK that the button's own DialogResult assigns when it is
            // clicked.
            if (radModeLocalMosaic.Checked)
            {
                var msgErrors = "";
                // A parse exception and an unknown size share one message.
                if (_errorImageError || _errorImageSizeUnknown)
                {
                    msgErrors += "- " + Program.LangResx.GetString("rast_msgImageSizeUnknown", Program.Options.LangCulture) + "\n";
                }
                if (_errorImageVariousSizes)
                {
                    msgErrors += "- " + Program.LangResx.GetString("rast_msgImageVariousSizes", Program.Options.LangCulture) + "\n";
                }
                if (radModeLocalMosaic.Checked && _errorImageVariousRes)
                {
                    msgErrors += "- " + Program.LangResx.GetString("rast_msgImageVariousRes", Program.Options.LangCulture) + "\n";
                }
                if (_errorImageVariousFrames)
                {
                    msgErrors += "- " + Program.LangResx.GetString("rast_msgImageVariousFrames", Program.Options.LangCulture) + "\n";
                }

                if (msgErrors != "")
                {
                    msgErrors = Program.LangResx.GetString("rast_msgImageErrors", Program.Options.LangCulture).Replace("\\n", "\n").Replace("{ERRORS}", msgErrors);
                    var ret = MessageBox.Show(this,
                                              msgErrors,
                                              Program.LangResx.GetString("warn_msgWarning", Program.Options.LangCulture),
                                              MessageBoxButtons.YesNoCancel,
                                              MessageBoxIcon.Exclamation,
                                              MessageBoxDefaultButton.Button2);

                    // continue anyway
                    if (ret == DialogResult.Yes)
                    {
                        DialogResult = DialogResult.OK;
                    }
                    // retry: keep window open
                    else if (ret == DialogResult.No)
                    {
                        DialogResult = DialogResult.None;
                        return;
                    }
                    // cancel
                    else
                    {
                        DialogResult = DialogResult.Cancel;
                        return;
                    }
                }
            }
            else if (radModeGlobalMosaic.Checked && txtGlobalShiftE.Visible)
            {
                // E empty or not numeric
                double shiftE = 0.0;
                double shiftN = 0.0;
                // The shift boxes are checked only when global mode is on and they are visible,
                // which holds for non-reframe transformers. Empty or non-numeric east text is
                // rejected first, then north; either one keeps the window open and focuses that
                // box.
                if (txtGlobalShiftE.Text.Trim() == "" ||
                    !double.TryParse(txtGlobalShiftE.Text, out shiftE))
                {
                    MessageBox.Show(this,
                                    Program.LangResx.GetString("rast_msgImageShiftEastError", Program.Options.LangCulture),
                                    Program.LangResx.GetString("warn_msgError", Program.Options.LangCulture),
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    DialogResult = DialogResult.None;
                    txtGlobalShiftE.Focus();
                    return;
                }

                // N empty or not numeric
                if (txtGlobalShiftN.Text.Trim() == "" ||
                    !double.TryParse(txtGlobalShiftN.Text, out shiftN))
                {
                    MessageBox.Show(this,
                                    Program.LangResx.GetString("rast_msgImageShiftNorthError", Program.Options.LangCulture),
                                    Program.LangResx.GetString("warn_msgError", Program.Options.LangCulture),
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    DialogResult = DialogResult.None;
                    txtGlobalShiftN.Focus();
                    return;
                }
            }

            // Reached for single mode, for global mode with a reframe transformer or valid shifts,
            // and for local mode without warnings or with warnings accepted by Yes.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// [Textbox] Set shift values text.
        /// </summary>
        private void txtGlobalShiftE_TextChanged(object sender, EventArgs e)
        {
            double shiftE;
            double shiftN;

            var strShiftE = "?";
            // For example, 2000000 becomes "+2,000,000" in an English culture. For -500 the
            // literal plus yields "-+500", which Replace turns into "-500". Unparsable text shows
            // "?".
            if (double.TryParse(txtGlobalShiftE.Text, out shiftE))
            {
                strShiftE = shiftE.ToString("+#,##0").Replace("-+", "-");
            }

            var strShiftN = "?";
            if (double.TryParse(txtGlobalShiftN.Text, out shiftN))
            {
                strShiftN = shiftN.ToString("+#,##0").Replace("-+", "-");
            }

            txtShiftValues.Text = strShiftE + " / " + strShiftN;
        }

        /// <summary>
        /// [Textbox] Set shift values text.
        /// </summary>
        private void txtGlobalShiftN_TextChanged(object sender, EventArgs e)
        {
            // Both boxes share one handler, so the label always shows the east and north values
            // together.
            txtGlobalShiftE_TextChanged(sender, e);
        }

        /// <summary>
        /// [Radiobox] Set shift values text.
        /// </summary>
        private void radModeGlobalMosaic_CheckedChanged(object sender, EventArgs e)
        {
            // The shift boxes can be edited only in global mode. For a reframe transformer they
            // stay hidden whatever this sets.
            txtGlobalShiftE.Enabled = radModeGlobalMosaic.Checked;
            txtGlobalShiftN.Enabled = radModeGlobalMosaic.Checked;
        }
    }
}
