using System;
using System.IO;
using System.Text;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy;

namespace dortavel.geodesy.geosuite.transformer.ltop
{
    /// <summary>
    /// Implementation of the Ltop Transformation Software
    /// </summary>
    public partial class LtopTransformer : Transformer
    {
        #region Privates
        /// <summary>
        /// Encodes text as HTML, writing characters above 127 as numeric entities.
        /// </summary>
        private static string HtmlEncode(string text)
        {
            // A null input returns an empty string rather than throwing.
            if (text == null)
                return "";

            // HttpUtility escapes markup characters first, so the loop below only has to replace
            // non-ASCII characters.
            var charList = System.Web.HttpUtility.HtmlEncode(text).ToCharArray();
            // Reserves 10% extra room for entity growth; a 200-character text starts with a
            // capacity of 220.
            var result = new StringBuilder((text.Length) + (int) ((text.Length) * 0.10));

            foreach (char c in charList)
            {
                // Works per UTF-16 code unit, so 'é' becomes "&#233;" while ASCII characters pass
                // through unchanged.
                int value = Convert.ToInt32(c);
                if (value > 127)
                    result.AppendFormat("&#{0};", value);
                else
                    result.Append(c);
            }
            return result.ToString();
        }

        /// <summary>
        /// Reads error from ltop output file (.prn).
        /// </summary>
        /// <param name="prnFile">ltop output file (.prn).</param>
        /// <param name="fatalError">true or false in error cases.</param>
        private Transformer.TransformerWarningEventArgs[] ReadPrnMainErrors(string prnFile, bool fatalError)
        {
            List<Transformer.TransformerWarningEventArgs> warnings = new List<Transformer.TransformerWarningEventArgs>();
            FileStream prnStream = null;
            StreamReader prnReader = null;
            try
            {
                // FileShare.ReadWrite allows the .prn file to be read even while another process
                // still holds it open for writing.
                prnStream = new FileStream(prnFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // Encoding.Default is the system ANSI code page, not UTF-8.
                prnReader = new StreamReader(prnStream, Encoding.Default);
                List<string> prnErrors = new List<string>();

                // Parse all file.
                string line = "";
                // Reading stops at end of file or after a line beginning with a form feed (char
                // 12). The test runs on the previous line, so the form-feed line itself is still
                // checked. PadRight(1) keeps an empty line from making Substring throw. Each line
                // read is padded to 110 characters, so the fixed-column Substring calls here and
                // below cannot run past its end.
                while (prnReader.Peek() > -1 && line.PadRight(1).Substring(0, 1).CompareTo(((char)12).ToString()) != 0)
                {
                    // Reads line by line for smaller file than read all file.
                    line = prnReader.ReadLine().PadRight(110);

                    // Adds only line can contain error.
                    // line[2..5]="****".
                    if (line.Substring(2, 4).CompareTo("****") == 0 && line.IndexOf("**********") == -1)
                    {
                        // Only lines with "****" at columns 2-5 are kept. Lines containing a run
                        // of ten asterisks are left out.
                        prnErrors.Add(line);
                    }
                }

                if (prnErrors.Count > 0)
                {
                    // Holds -1 until the first line in the "&****" format is parsed.
                    int errorCode = -1; // Waiting for first use.
                    string natLangErrorDescription = null;
                    string messageToSend = null;

                    // Resx access.
                    ResourceManager rmLtopError = new ResourceManager("dortavel.geodesy.geosuite.transformer.ltop.Localization.LtopError", Assembly.GetExecutingAssembly());

                    // Fatal or not error.
                    MessageImportance messageImportance = (fatalError) ? MessageImportance.Error : MessageImportance.Information;
                    // One severity covers every warning from this file, chosen by the caller
                    // through fatalError.
                    MessageType messageType = (fatalError) ? MessageType.CalculationNotPossible : MessageType.CalculationProblem;

                    // Each kept line adds exactly one warning, in file order.
                    for (int i = 0; i < prnErrors.Count; i++)
                    {
                        // In file we have in file 2 formats:
                        // &",",5/****30001 BLOCK UNVOLLSTAENDIG/TROP: MATRIX-Z                                        ,",",5/
                        //and
                        // &",",10/*****0001 FWRITE-FEHLER: DENC5401.UIN                                             ,",",1/
                        if (prnErrors[i].Substring(1, 5).CompareTo("&****") == 0)
                        {
                            // Get error code and description.
                            int.TryParse(prnErrors[i].Substring(6, 5).Trim(), out errorCode);
                            // The kernel's own description text starts at column 19 and replaces
                            // {DESCR} in the localized text.
                            natLangErrorDescription = prnErrors[i].Substring(19).Trim();

                            // Get text from resource
                            messageToSend = rmLtopError.GetString(Math.Abs(errorCode).ToString(), MainForm.LangCulture);

                            // If not found set it with trimed first character
                            if (messageToSend == null)
                                if (Math.Abs(errorCode).ToString().Length == 3)
                                    messageToSend = rmLtopError.GetString("." + (Math.Abs(errorCode).ToString()).Substring(1, 2), MainForm.LangCulture);

                            // Try a second time
                            if (messageToSend == null)
                                messageToSend = MainForm.LangResx.GetString("main_msgError", MainForm.LangCulture) + " " + Math.Abs(errorCode).ToString();

                            // Replace variable DESCR
                            messageToSend = messageToSend.Replace("{DESCR}", natLangErrorDescription);
                        }
                        else if (prnErrors[i].Substring(1, 5).CompareTo("*****") == 0) // & *****    MATRIX IST SINGULAER, TROPOPA
                        {
                            // Other format: do no't know what to do. Set default text and error code
                            errorCode = 0;
                            // In the "*****" format, the text after column 8 is shown as it
                            // stands, without a resource lookup.
                            natLangErrorDescription = prnErrors[i].Substring(8).Trim();
                            messageToSend = prnErrors[i].Substring(8).Trim();
                        }

                        warnings.Add(new Transformer.TransformerWarningEventArgs(this, null, messageType, messageImportance, messageToSend, -1));
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, such as a missing file or an unreadable line, adds one fatal
                // "unknown error" warning. Warnings collected before the exception are kept.
                warnings.Add(new Transformer.TransformerWarningEventArgs(this, null, MessageType.CalculationNotPossible, MessageImportance.Error, MainForm.LangResx.GetString("main_msgUnknownError", MainForm.LangCulture), -1));
            }
            finally
            {
                // The reader is closed first. Closing the stream afterwards still runs if the
                // reader was never created.
                if (prnReader != null)
                    prnReader.Close();
                if (prnStream != null)
                    prnStream.Close();
            }
            // Returns an empty array when no error lines were found.
            return warnings.ToArray();
        }

        /// <summary>
        /// Get suplementary informations to search in configuration file.
        /// </summary>
        /// <param name="errorCode">Error code got from file processor/remote controler.</param>
        /// <param name="message">Message got from file processor/remote controler.</param>
        private KernelErrorSearchHint GetKernelErrorSearchHint(int errorCode, string message)
        {
            KernelErrorSearchHint searchHint = null;

            // Math.Abs makes 1026 and -1026 both produce the same hint. Any other code returns
            // null.
            if (Math.Abs(errorCode) == 1026) // File not found => search for station in error message.
                searchHint = new KernelErrorSearchHint(FileType.Measures, "gnssstation", new string[] { "Name" }, new object[] { message });
            return searchHint;
        }
        #endregion

        #region Publics

        /// <summary>
        /// Aborts the calculation.
        /// </summary>
        public override void Abort()
        {
            // Nothing to do for LTOP.
        }

        #endregion
    }
}
