/*
 * Runs a round trip: it imports an INTERLIS transfer file into a GeoPackage with the ili2gpkg Java
 * tool, reads every geometry column, writes the same geometries back and then exports the database
 * to a new INTERLIS file. Each external step must exit with code 0, or an exception ends the run;
 * any exception is printed, and the program waits five seconds before exiting.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using dortavel.geodesy.parsers.geopackage.Geometry;

namespace dortavel.geodesy.parsers.geopackage
{
    class Program
    {
        static void Main(string[] args)
        {
            Program p = new Program();
        }

        /// <summary>
        /// All of the work happens in the constructor; Main only creates the object.
        /// </summary>
        public Program()
        {
            GeoPackage gpkg = null;
            try
            {
                string interlisTestfilePath = @"D:\UTILS\INTERLIS\Testbeispiel_20160812\RoadsSimple.xml";
                string geopackageTestfilePath = @"D:\UTILS\INTERLIS\Testbeispiel_20160812\RoadsSimple.gpkg";
                string ili2gpkgPath = @"D:\UTILS\INTERLIS\ili2gpkg-3.6.2\ili2gpkg-3.6.2\ili2gpkg.jar";

                // The import log sits beside the database with the same base name, so
                // RoadsSimple.gpkg logs to RoadsSimple.log in that folder.
                string ili2gpkg_args = "--import --deleteData --dbfile " + geopackageTestfilePath + " --log " + Path.Combine(Path.GetDirectoryName(geopackageTestfilePath), Path.GetFileNameWithoutExtension(geopackageTestfilePath) + ".log") + " " + interlisTestfilePath;

                Process ili2gpkgProcess = new Process();
                ili2gpkgProcess.StartInfo.FileName = "java";
                ili2gpkgProcess.StartInfo.Arguments = "-jar " + ili2gpkgPath + " " + ili2gpkg_args;
                ili2gpkgProcess.Start();
                // Waiting here ensures the import has finished writing the GeoPackage before it is
                // opened below.
                ili2gpkgProcess.WaitForExit();
                if (ili2gpkgProcess.ExitCode != 0)
                {
                    throw new Exception("ili2gpkg ended unexpectedly!");
                }

                gpkg = new GeoPackage(geopackageTestfilePath, null);

                //READ STUFF

                Dictionary<string, Geometry.Geometry[]> geometries = new Dictionary<string, Geometry.Geometry[]>();
                // Both dictionaries are keyed by table name, so a table with two geometry columns
                // makes Add throw on the second one; the outer catch then prints the message and
                // ends the run.
                Dictionary<string, GpkgPrimaryKey> pks = new Dictionary<string, GpkgPrimaryKey>();
                List<string> tables = new List<string>();

                var geomCol = gpkg.GetGeometryColumns();
                for(int i = 0; i < geomCol.Length; i++)
                {
                    var primaryKey = gpkg.GetPrimaryKeyColumn(geomCol[i].TableName);
                    pks.Add(geomCol[i].TableName, primaryKey);
                    tables.Add(geomCol[i].TableName);

                    geometries.Add(geomCol[i].TableName, gpkg.GetGeometries(geomCol[i].TableName, geomCol[i].ColumnName, primaryKey));
                    Console.WriteLine("READ: " + i.ToString() + ": " + geomCol[i].TableName + " / " + geomCol[i].ColumnName);
                }


                // WRITE STUFF

                for (int i = 0; i < geomCol.Length; i++)
                {
                    // An exception while writing one table is discarded, so the loop moves on and
                    // still prints WRITTEN for that table.
                    try { gpkg.SetGeometries(geomCol[i].TableName, geomCol[i].ColumnName, pks[geomCol[i].TableName].ColumnName, geometries[geomCol[i].TableName], true); }
                    catch (Exception e) { }
                    Console.WriteLine("WRITTEN: " + i.ToString() + ": " + geomCol[i].TableName + " / " + geomCol[i].ColumnName);
                }

                string interlisOutputFilePath = @"D:\UTILS\INTERLIS\Testbeispiel_20160812\RoadsSimple_out.xml";
                // The export log is named after the output file rather than the database.
                ili2gpkg_args = "--export --models RoadsSimple --dbfile " + geopackageTestfilePath + " --log " + Path.Combine(Path.GetDirectoryName(interlisOutputFilePath), Path.GetFileNameWithoutExtension(interlisOutputFilePath) + ".log") + " " + interlisOutputFilePath;
                Process ili2gpkgProcess2 = new Process();
                ili2gpkgProcess2.StartInfo.FileName = "java";
                ili2gpkgProcess2.StartInfo.Arguments = "-jar " + ili2gpkgPath + " " + ili2gpkg_args;
                ili2gpkgProcess2.Start();
                ili2gpkgProcess2.WaitForExit();
                if (ili2gpkgProcess2.ExitCode != 0)
                {
                    throw new Exception("ili2gpkg ended unexpectedly!");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                gpkg = null;
            }
            // The pause runs after both success and failure, before the constructor returns.
            Thread.Sleep(5000);
        }
    }
}
