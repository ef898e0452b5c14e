using System;
using System.IO;
using System.Text;
using System.Collections;

namespace dortavel.geodesy.parsers.ltop {
    /// <summary>
    /// Holds one file: a four-character type tag, a title taken from the rest of the first line,
    /// and one typed record per following line.
    /// </summary>
    public class LTopParser {
        private string fileName;
        private string fileType;
        private string fileTitle;
        private FileStream fsr = null;
        private FileStream fsw = null;
        protected string lineTerminator = "\r\n";

        public ArrayList Lines = new ArrayList();

        /// <summary>
        /// Record layout written by SaveFile; LevelType0 is the plain layout of the Line records.
        /// </summary>
        public enum FileTypes { LevelType0 }

        public LTopParser() {
        }

        public int ParseFile(string fileName) {
            Encoding unicode = null;
            try {
                // Latin-1 is tried first; UTF-16 is used only if that encoding is unavailable.
                unicode = Encoding.GetEncoding("iso-8859-1");
            }
            catch (Exception) {
                unicode = Encoding.Unicode;
            }
            StreamReader sr = null;
            try {
                int fileOpenResult = 0;

                this.fileName = fileName;
                fileOpenResult = OpenFile(fileName, ref this.fsr, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (fileOpenResult != 0)
                    return fileOpenResult;

                sr = new StreamReader(this.fsr, unicode);
                // The first line's terminator is stored and reused for every line SaveFile writes.
                string line = ReadLineAndDetectLineTerminator(sr, out lineTerminator).PadRight(160, Convert.ToChar(" "));

                this.fileType = line.Substring(0, 4);
                this.fileTitle = line.Substring(4, line.Length - 4);

                do {
                    string currLine = ReadLine(sr);
                    // An empty line ends parsing, so records after a blank line are not read.
                    if (currLine == "")
                        break;
                    // Returns null for a record code or file type not listed, and ParseLine then
                    // throws, which lands in the catch and gives -3.
                    LTopLine lTopLine = GetNewLineObject(currLine);
                    lTopLine.ParseLine(currLine);
                    this.Lines.Add(lTopLine);
                } while (sr.Peek() >= 0);
                sr.Close();
                CloseFile(ref this.fsr);
            }
            catch (Exception) {
                if (sr != null)
                    sr.Close();
                CloseFile(ref this.fsr);
                // Codes: 0 ok, -1 or -2 from OpenFile, -3 on any read or parse error. Records
                // parsed before the error stay in Lines.
                return -3;
            }
            return 0;
        }

        public int AppendFile(LTopParser file) {
            // Records are shared by reference, not copied.
            if (this.fileName == null || file.fileName == null)
                return -1;
            else {
                foreach (LTopLine line in file.Lines) {
                    this.Lines.Add(line);
                }
                return 0;
            }
        }

        public int ToCoordinatesFile(string format, string filename) {
            return ToCoordinatesFile(format, filename, 4);
        }

        public int ToCoordinatesFile(string format, string filename, int decPlaces) {
            if (this.fileName == null)
                return -1;
            if (this.fileType != "$$ME")
                return -2;
            // Only ME files can be exported to coordinates; the return codes follow the same
            // scheme as ParseFile.
            if (format != "$$PK" && format != "$$PE" && format != "$$EL" && format != "$$EM" && format != "$$EN" && format != "$$ED")
                return -3;

            LTopParser coordFile = new LTopParser();
            coordFile.fileType = format;
            coordFile.SetTitle(this.fileTitle);

            foreach (LTopLine line in this.Lines) {
                switch (line.GetType().ToString()) {
                    case "dortavel.geodesy.parsers.ltop.LineComment":
                        coordFile.Lines.Add(line);
                        break;
                    case "dortavel.geodesy.parsers.ltop.LineME_YY":
                    case "dortavel.geodesy.parsers.ltop.LineME_LY":
                        LTopLine outputLine = null;
                        double x = 0, y = 0, z = 0;
                        bool only2d = true;
                        if (format == "$$PK") {
                            outputLine = line.ToPK(); 
                        }
                        else {
                            outputLine = line.ToPE();
                        }
                        // GetCoordinates looks ahead from line in this.Lines, so it must be the
                        // source list, not coordFile.Lines.
                        line.GetCoordinates(ref this.Lines, ref x, ref y, ref z, ref only2d);
                        if (only2d)
                            outputLine.SetCoordinates(x, y, null);
                        else
                            outputLine.SetCoordinates(x, y, z);
                        coordFile.Lines.Add(outputLine);
                        break;
                    case "dortavel.geodesy.parsers.ltop.LineME_EE":
                        outputLine = null;
                        x = 0; y = 0; z = 0;
                        only2d = true;
                        if (format == "$$EL") {
                            outputLine = line.ToEL();
                        }
                        else if (format == "$$EM") {
                            outputLine = line.ToEM();
                        }
                        else if (format == "$$ED") {
                            outputLine = line.ToED();
                        }
                        else {
                            outputLine = line.ToEN();
                        }
                        line.GetCoordinates(ref this.Lines, ref x, ref y, ref z, ref only2d);
                        if (format == "$$EN") {
                            // Multiplies by 10/9; ToMeasuresFile multiplies EN values by 0.9, the
                            // inverse.
                            x *= 1.1111111111111111;
                            y *= 1.1111111111111111;
                        }
                        if (only2d)
                            outputLine.SetCoordinates(x, y, null);
                        else
                            outputLine.SetCoordinates(x, y, z);
                        coordFile.Lines.Add(outputLine);
                        break;
                    case "dortavel.geodesy.parsers.ltop.LinePK":
                    case "dortavel.geodesy.parsers.ltop.LinePE":
                        outputLine = null;
                        x = 0; y = 0; z = 0;
                        only2d = true;
                        // $$3D never passes the format check above, so these branches only serve
                        // PK, PE, ED, EM, EL and EN.
                        if (format == "$$3D") {
                            outputLine = line.To3D();
                        }
                        else if (format == "$$PK") {
                            outputLine = line.ToPK();
                        }
                        else if (format == "$$PE") {
                            outputLine = line.ToPE();
                        }
                        else if (format == "$$ED") {
                            outputLine = line.ToED();
                        }
                        else if (format == "$$EM") {
                            outputLine = line.ToEM();
                        }
                        else if (format == "$$EL") {
                            outputLine = line.ToEL();
                        }
                        else if (format == "$$EN") {
                            outputLine = line.ToEN();
                        }
                        // Coordinate records hold their own coordinates; the look-ahead overload
                        // serves only the ME records.
                        line.GetCoordinates(ref x, ref y, ref z, ref only2d);
                        if (only2d && format != "$$3D")
                            outputLine.SetCoordinates(x, y, null);
                        else
                            outputLine.SetCoordinates(x, y, z);
                        coordFile.Lines.Add(outputLine);
                        break;
                    case "dortavel.geodesy.parsers.ltop.Line3D":
                    case "dortavel.geodesy.parsers.ltop.LineED":
                    case "dortavel.geodesy.parsers.ltop.LineEM":
                    case "dortavel.geodesy.parsers.ltop.LineEL":
                    case "dortavel.geodesy.parsers.ltop.LineEN":
                        outputLine = null;
                        x = 0; y = 0; z = 0;
                        only2d = true;
                        if (format == "$$PK") {
                            outputLine = line.ToPK();
                        }
                        else if (format == "$$PE") {
                            outputLine = line.ToPE();
                        }
                        else if (format == "$$ED") {
                            outputLine = line.ToED();
                        }
                        else if (format == "$$EM") {
                            outputLine = line.ToEM();
                        }
                        else if (format == "$$EL") {
                            outputLine = line.ToEL();
                        }
                        else if (format == "$$EN") {
                            outputLine = line.ToEN();
                        }
                        line.GetCoordinates(ref x, ref y, ref z, ref only2d);
                        // EN records hold gons and ED, EM and EL records degrees, so a change
                        // between the two is scaled by 10/9 or 0.9 as for the ME records.
                        if (format == "$$EN" && !(line is LineEN) && !(line is Line3D)) {
                            x *= 1.1111111111111111;
                            y *= 1.1111111111111111;
                        }
                        else if (line is LineEN && (format == "$$ED" || format == "$$EM" || format == "$$EL")) {
                            x *= 0.9;
                            y *= 0.9;
                        }
                        if (only2d)
                            outputLine.SetCoordinates(x, y, null);
                        else
                            outputLine.SetCoordinates(x, y, z);
                        coordFile.Lines.Add(outputLine);
                        break;
                    case "dortavel.geodesy.parsers.ltop.LineME_XX":
                    case "dortavel.geodesy.parsers.ltop.LineME_LX":
                    case "dortavel.geodesy.parsers.ltop.LineME_HH":
                    case "dortavel.geodesy.parsers.ltop.LineME_LH":
                    case "dortavel.geodesy.parsers.ltop.LineME_NN":
                    case "dortavel.geodesy.parsers.ltop.LineME_SL":
                    case "dortavel.geodesy.parsers.ltop.LineME_ST":
                        // Companion and station records are consumed through the YY, LY or EE
                        // record that leads them, so they are not written on their own.
                        break;
                    default:
                        // Record types with no conversion are kept as ';' comment lines holding
                        // their printed text.
                        LineComment comment = new LineComment();
                        comment.SetComment(line.PrintLine(decPlaces));
                        comment.SetTag(";");
                        coordFile.Lines.Add(comment);
                        break;
                }
            }
            return coordFile.SaveFile(filename, decPlaces);
        }

        public int ToMeasuresFile(string format, string filename, int decPlaces) {
            if (this.fileName == null)
                return -1;
            if (this.fileType != "$$PK" && this.fileType != "$$PE" && this.fileType != "$$EL" && this.fileType != "$$ED" && this.fileType != "$$EM" && this.fileType != "$$EN")
                return -2;
            if (format != "$$ME_LY" && format != "$$ME_YY" && format != "$$ME_EE")
                return -3;

            LTopParser measFile = new LTopParser();
            // Only "$$ME" is stored as the type; the suffix only picks which records are produced.
            measFile.fileType = format.Substring(0, 4);
            measFile.SetTitle(this.fileTitle);

            if (format == "$$ME_LY") {
                measFile.Lines.Add(new LineME_SL());
            }
            else {
                // The records follow a station record named "1".
                LTopLine st = new LineME_ST();
                st.SetPointAttributes("1", "");
                measFile.Lines.Add(st);
            }
            foreach (LTopLine line in this.Lines) {
                switch (line.GetType().ToString()) {
                    case "dortavel.geodesy.parsers.ltop.LineComment":
                        measFile.Lines.Add(line);
                        break;
                    case "dortavel.geodesy.parsers.ltop.LinePK":
                    case "dortavel.geodesy.parsers.ltop.LinePE":
                    case "dortavel.geodesy.parsers.ltop.LineEL":
                    case "dortavel.geodesy.parsers.ltop.LineEM":
                    case "dortavel.geodesy.parsers.ltop.LineED":
                    case "dortavel.geodesy.parsers.ltop.LineEN":
                        LTopLine outputLine1 = null;
                        LTopLine outputLine2 = null;
                        LTopLine outputLine3 = null;
                        double x = 0, y = 0, z = 0;
                        bool only2d = true;
                        line.GetCoordinates(ref x, ref y, ref z, ref only2d);
                        if (line.GetType().ToString() == "dortavel.geodesy.parsers.ltop.LineEN") {
                            // Scales EN values by 0.9, the inverse of the 10/9 factor used on
                            // export.
                            x *= 0.9;
                            y *= 0.9;
                        }
                        if (format == "$$ME_LY") {
                            outputLine1 = line.ToME("LY");
                            outputLine1.SetMeasure(x);
                            outputLine2 = line.ToME("LX");
                            outputLine2.SetMeasure(y);
                            if (!only2d) {
                                outputLine3 = line.ToME("LH");
                                outputLine3.SetMeasure(z);
                            }
                        }
                        else if (format == "$$ME_YY") {
                            outputLine1 = line.ToME("YY");
                            outputLine1.SetMeasure(x);
                            outputLine2 = line.ToME("XX");
                            outputLine2.SetMeasure(y);
                            if (!only2d) {
                                outputLine3 = line.ToME("HH");
                                outputLine3.SetMeasure(z);
                            }
                        }
                        else {
                            outputLine1 = line.ToME("EE");
                            outputLine1.SetMeasure(x);
                            outputLine2 = line.ToME("NN");
                            outputLine2.SetMeasure(y);
                            if (!only2d) {
                                outputLine3 = line.ToME("HH");
                                outputLine3.SetMeasure(z);
                            }
                        }
                        measFile.Lines.Add(outputLine1);
                        measFile.Lines.Add(outputLine2);
                        // A height record is written only when the source point has a height.
                        if (!only2d)
                            measFile.Lines.Add(outputLine3);
                        break;
                    default:
                        LineComment comment = new LineComment();
                        comment.SetComment(line.PrintLine(decPlaces));
                        comment.SetTag(";");
                        measFile.Lines.Add(comment);
                        break;
                }
            }
            return measFile.SaveFile(filename, decPlaces);
        }

        private LTopLine GetNewLineObject(string line) {
            LTopLine lTopLine = null;
            // A line shorter than two characters throws in Substring, so one-character non-comment
            // lines fail parsing.
            if (line.Substring(0, 1) == ";" || line.Substring(0, 2) == "**")
                lTopLine = new LineComment();
            else {
                switch (this.fileType) {
                    case "$$PK":
                        lTopLine = new LinePK();
                        break;
                    case "$$PE":
                        lTopLine = new LinePE();
                        break;
                    case "$$3D":
                        lTopLine = new Line3D();
                        break;
                    case "$$EL":
                        lTopLine = new LineEL();
                        break;
                    case "$$EM":
                        lTopLine = new LineEM();
                        break;
                    case "$$ED":
                        lTopLine = new LineED();
                        break;
                    case "$$EN":
                        lTopLine = new LineEN();
                        break;
                    case "$$ME":
                        switch (line.ToUpper().Substring(0,2)) {
                            case "ST":
                                lTopLine = new LineME_ST();
                                break;
                            case "SL":
                                lTopLine = new LineME_SL();
                                break;
                            case "AZ":
                                lTopLine = new LineME_AZ();
                                break;
                            case "AP":
                                lTopLine = new LineME_AP();
                                break;
                            case "RI":
                                lTopLine = new LineME_RI();
                                break;
                            case "RA":
                                lTopLine = new LineME_RA();
                                break;
                            case "DS":
                                lTopLine = new LineME_DS();
                                break;
                            case "DP":
                                lTopLine = new LineME_DP();
                                break;
                            case "DB":
                                lTopLine = new LineME_DB();
                                break;
                            case "HW":
                                lTopLine = new LineME_HW();
                                break;
                            case "ZD":
                                lTopLine = new LineME_ZD();
                                break;
                            case "HA":
                                lTopLine = new LineME_HA();
                                break;
                            case "DY":
                                lTopLine = new LineME_DY();
                                break;
                            case "DX":
                                lTopLine = new LineME_DX();
                                break;
                            case "DH":
                                lTopLine = new LineME_DH();
                                break;
                            case "YY":
                                lTopLine = new LineME_YY();
                                break;
                            case "XX":
                                lTopLine = new LineME_XX();
                                break;
                            case "HH":
                                lTopLine = new LineME_HH();
                                break;
                            case "LY":
                                lTopLine = new LineME_LY();
                                break;
                            case "LX":
                                lTopLine = new LineME_LX();
                                break;
                            case "LH":
                                lTopLine = new LineME_LH();
                                break;
                            case "EE":
                                lTopLine = new LineME_EE();
                                break;
                            case "NN":
                                lTopLine = new LineME_NN();
                                break;
                        }
                        break;
                }
            }
            return lTopLine;
        }

        public int SaveFile(int decPlaces) {
            int fileOpenResult = 0;
            fileOpenResult = OpenFile(this.fileName, ref this.fsw, FileMode.Create, FileAccess.Write, FileShare.None);
            if (fileOpenResult != 0)
                return fileOpenResult;
            Encoding unicode = null;
            try {
                unicode = Encoding.GetEncoding("iso-8859-1");
            }
            catch (Exception) {
                unicode = Encoding.Unicode;
            }
            StreamWriter sw = new StreamWriter(this.fsw, unicode);
            // The title keeps its padding from ParseFile, so a parsed file is written back with a
            // header of at least 160 columns.
            sw.Write(this.fileType + this.fileTitle + this.lineTerminator);
            foreach (LTopLine line in this.Lines) {
                // Null records are skipped, so records GetNewLineObject left null do not stop the
                // save.
                if (line != null)
                    sw.Write(line.PrintLine(decPlaces) + this.lineTerminator);
            }
            sw.Close();
            CloseFile(ref this.fsw);
            return 0;
        }

        public int SaveFile(string filename, int decPlaces) {
            this.fileName = filename;
            return SaveFile(decPlaces);
        }

        public int SaveFile(string filename, FileTypes fileType) {
            return SaveFile(filename, 4);
        }

        public string GetTitle() {
            return this.fileTitle;
        }

        public void SetTitle(string title) {
            this.fileTitle = title;
        }

        public void SetFileType(string fileType) {
            this.fileType = fileType;
        }

        private int OpenFile(string filename, ref FileStream fs, FileMode fm, FileAccess fa, FileShare fh) {
            try {
                fs = new FileStream(filename, fm, fa, fh);
            }
            catch (ArgumentNullException) {
                Console.WriteLine("Error: no file specified !");
                // -1 when no file name is given, -2 for any other open failure.
                return -1;
            }
            catch (Exception ex) {
                Console.WriteLine("Error: " + ex.Message);
                return -2;
            }
            return 0;
        }

        private void CloseFile(ref FileStream fs) {
            fs.Close();
        }

        public virtual LTopLine NextLine(ref ArrayList lines) {
            return null;
        }

        public virtual LTopLine PreviousLine(ref ArrayList lines) {
            return null;
        }

        private static string ReadLine(StreamReader sr) {
            int iLine;
            string buffer = "";

            while (sr.Peek() >= 0) {
                iLine = sr.Read();
                switch (iLine) {
                    case 10:
                        return buffer;
                    case 13:
                        // CR, LF and CRLF each end one line; the LF of a CRLF pair is taken here
                        // so it does not give an empty line.
                        if (sr.Peek() == 10) {
                            iLine = sr.Read();
                        }
                        return buffer;
                    default:
                        buffer += ((char)iLine).ToString();
                        break;
                }
            }
            return buffer;
        }
        private static string ReadLineAndDetectLineTerminator(StreamReader sr, out string lineTerminator) {
            int iLine;
            string buffer = "";
            // CRLF is the default when the file has no line break.
            lineTerminator = "\r\n";
            while (sr.Peek() >= 0) {
                iLine = sr.Read();
                switch (iLine) {
                    case 10:
                        lineTerminator = "\n";
                        return buffer;
                    case 13:
                        if (sr.Peek() == 10) {
                            lineTerminator = "\r\n";
                            iLine = sr.Read();
                        }
                        else {
                            lineTerminator = "\r";
                        }
                        return buffer;
                    default:
                        buffer += ((char)iLine).ToString();
                        break;
                }
            }
            return buffer;
        }
    }
}
