/*
 * Holds the shared model for map projections and their zones, and keeps it in an XML dataset file.
 * GetProjectionFromFile streams the file for one named projection and returns the subclass its
 * type text selects. GetList fills the static projections cache with plain Projection objects,
 * which GetByName then searches. Zone parameters stay as strings for subclasses to evaluate, and
 * lookups return a number -1 sentinel on a miss. The editing methods each load the whole file,
 * change it and save it without touching the cache, so ResetCache is needed before the cache
 * reflects an edit.
 */
using System;
using System.Collections;
using System.Xml;

namespace dortavel.geodesy.georef.Projections
{
	/// <summary>

	/// Summary description for DefaultZone.

	/// </summary>
	public struct DefaultZone
	{
		/// <summary>
		/// Pyth.
		/// </summary>
		public string projToGeo;

		/// <summary>
		/// Pyth.
		/// </summary>
		public string geoToProj;

		/// <summary>

		/// Constructeur.

		/// </summary>

		public DefaultZone(string projToGeo, string geoToProj) 
		{
			// Each string is an expression that yields a zone number. Bonne fills projToGeo with
			// the easting and northing, and geoToProj with longitude and latitude in degrees,
			// before evaluating it. The file readers pass "0" when the file gives none.
			this.projToGeo = projToGeo;
			this.geoToProj = geoToProj;
		}
	}

	/// <summary>

	/// Summary description for Projection.

	/// </summary>
	public class Projection
	{
		/// <summary>
		/// Nom.
		/// </summary>
		public string name;

		/// <summary>
		/// Commentaire.
		/// </summary>
		public string comment;

		/// <summary>
		/// Type.
		/// </summary>
		public string type;

		/// <summary>
		/// Zone par defaut.
		/// </summary>
		public DefaultZone defaultZone;

		/// <summary>
		/// Static cache shared by every caller. It is null until GetList loads it and null again
		/// after ResetCache. It holds base Projection objects, so their transforms are the ones
		/// below that return false, and the file-editing methods never update it.
		/// </summary>
		public static ArrayList projections;

		/// <summary>
		/// Transforme une coordonnée projeté en cordonnée géographique.
		/// </summary>
		/// <param name="y">Est.</param>
		/// <param name="x">Nord.</param>
		/// <param name="ellipsoid">Ellipsoide destination.</param>
		/// <param name="zone">Zone.</param>
		/// <param name="lambda">Longitude.</param>
		/// <param name="phi">Latitude.</param>
		/// <returns>true=aucun problème.</returns>
		public virtual bool ProjectedToGeographic(double y, double x, Ellipsoid ellipsoid, ref int zone, ref double lambda, ref double phi)
		{
			// Base behaviour reports failure and leaves zone, lambda and phi untouched. Subclasses
			// override it; plain Projection objects from GetList, or from an unknown type in
			// GetProjectionFromFile, keep it.
			return false;
		}

		/// <summary>
		/// Transforme une coordonnée géographique en cordonnée projetée.
		/// </summary>
		/// <param name="lambda">Longitude.</param>
		/// <param name="phi">Latitude.</param>
		/// <param name="ellipsoid">Ellipsoide destination.</param>
		/// <param name="zone">Zone.</param>
		/// <param name="y">Est.</param>
		/// <param name="x">Nord.</param>
		/// <returns>true=aucun problème.</returns>
		public virtual bool GeographicToProjected(double lambda, double phi, Ellipsoid ellipsoid, ref int zone, ref double y, ref double x)
		{
			// Same contract as ProjectedToGeographic: false with outputs unchanged unless a
			// subclass overrides it.
			return false;
		}

		/// <summary>
		/// Liste des zones.
		/// </summary>
		public System.Collections.ArrayList zones = new System.Collections.ArrayList();

		/// <summary>
		/// Constructeur.
		/// </summary>
		public Projection()
		{
		}


		/// <summary>
		/// Constructeur.
		/// </summary>
		public Projection(string projectionName, string comment, string type, DefaultZone defaultZone, System.Collections.ArrayList zones)
		{
			// The zones list is kept by reference, so later changes the caller makes to that
			// ArrayList show up in this projection.
			name = projectionName;
			this.comment = comment;
			this.type = type;
			this.defaultZone = defaultZone;
			this.zones = zones;
		}

		/// <summary>
		/// Clone la classe Projection
		/// </summary>
		public Projection Clone()
		{
			// A shallow copy: the new object shares the same zones ArrayList and is always a base
			// Projection, so cloning a subclass instance loses its overridden transforms.
			return new Projection(name, comment, type, defaultZone, zones);
		}


		/// <summary>
		/// Converti un type entier en chaine de caractère.
		/// </summary>
		/// <param name="projType">type entier.</param>
		public static string GetStringTypeFromInt(int projType)
		{
			// Unknown numbers, 0 included, fall to TransMerc, so for every string
			// GetIntTypeFromString knows, this maps its number back to that string.
			switch(projType) 
			{
				case 1:
					return "SwissObliqueMerc";
				case 2:
					return "LambertCCTan";
				case 3:
					return "LambertCCSec";
				case 4:
					return "LambertAEA";
				case 5:
					return "Bonne";
				default:
					return "TransMerc";
			}
		}

		/// <summary>
		/// Converti un type en chaine de caractère en type entier.
		/// </summary>
		/// <param name="projType">type sous forme de chaine de caractère.</param>
		public static int GetIntTypeFromString(string projType)
		{
			// Case-sensitive, and any unlisted string maps to 0: "bonne" gives 0, and
			// GetStringTypeFromInt(0) then gives "TransMerc".
			switch (projType) 
			{
				case "SwissObliqueMerc":
					return 1;
				case "LambertCCTan":
					return 2;
				case "LambertCCSec":
					return 3;
				case "LambertAEA":
					return 4;
				case "Bonne":
					return 5;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Recherche d'une projection dans le fichier XML des données.
		/// </summary>
		/// <param name="projectionName">Nom de la projection.</param>
		/// <param name="xmlFile">Nom du fichier XML.</param>
		public static Projection GetProjectionFromFile(string projectionName, string xmlFile)
		{
			// Empty and "-" mean no projection and return null without opening the file.
			if (projectionName == "" || projectionName == "-")
				return null;
			string actionProjectionName = null;
			// Defaults used when the file omits an element: zone strings "0.0", scale 1.0 and a
			// default zone of "0" in both directions.
			DefaultZone projDefaultZone = new DefaultZone("0","0");
			ArrayList projZones = new ArrayList();
			int zNumber = 0;
			string projComment = "";
			string projType = "";
			string zLatOrigin = "0.0";
			string zLonOrigin = "0.0";
			string zPCUpper = "0.0";
			string zPCLower = "0.0";
			string zFalseEasting = "0.0";
			string zFalseNorthing = "0.0";
			double zScaleFactor = 1.0;
			string defaultZoneFormat = "Both";
		
			string projDefaultZoneProjToGeo = "0";
			string projDefaultZoneGeoToProj = "0";

			// Name of the last start tag read; text nodes are routed by it, so a value goes to
			// that element even if it has already closed.
			string lastXmlName = "";

			// isReferences opens the search: projection elements count only after an element whose
			// lowercased name is references. isProjectionFound marks being inside the wanted
			// projection, isZoneFound being inside one of its zones, and isEnd stops the loop.
			bool isReferences = false;
			bool isProjectionFound = false;
			bool isZoneFound = false;
			bool isEnd = false;
			try
			{
				// Streams the file forward once instead of loading it whole; the loop below may
				// stop early.
				XmlTextReader reader = new XmlTextReader (xmlFile);
				while (!isEnd && reader.Read()) 
				{
					switch (reader.NodeType) 
					{
						case XmlNodeType.Element :
							lastXmlName = reader.Name;
							if (lastXmlName.ToLower() == "references")
								isReferences = true;
							else if (lastXmlName == "projection" && isReferences)
							{
								// A projection element without a name attribute throws
								// NullReferenceException here. This aborts the whole read and
								// lands in the outer catch, which returns null.
								if (reader.GetAttribute("name").ToString() == projectionName) 
								{
									// Set only on an exact, case-sensitive name match; after the
									// loop it also serves as the found marker.
									actionProjectionName = reader.GetAttribute("name").ToString();
									isProjectionFound = true;
								}
							}
							else if (lastXmlName == "zone" && isProjectionFound)
							{
								// The number attribute is optional. When it is missing or not an
								// integer, the exception is swallowed and zNumber keeps its reset
								// value of 0, unless zone text sets it below.
								isZoneFound = true;
								try 
								{
									zNumber = Convert.ToInt32(reader.GetAttribute("number").ToString());
								} 
								catch
								{
								}
							}
							else if (lastXmlName == "defaultZone" && isProjectionFound)
							{
								try 
								{
									// A defaultZone without sourceFormat throws here and falls
									// back to Both, so its text feeds both directions.
									defaultZoneFormat = reader.GetAttribute("sourceFormat").ToString();
								}
								catch(System.Exception ) 
								{
									defaultZoneFormat = "Both";
								}
							}
							break;
						case XmlNodeType.EndElement :
							// Closing the wanted projection freezes its default zone and ends the
							// read, so later projections with the same name are never seen.
							if (reader.Name == "projection" && isProjectionFound) 
							{
								isProjectionFound = false;
								projDefaultZone = new DefaultZone(projDefaultZoneProjToGeo, projDefaultZoneGeoToProj);
								defaultZoneFormat = "Both";
								projDefaultZoneProjToGeo = "0";
								projDefaultZoneGeoToProj = "0";
								isEnd = true;
							}
							else if (reader.Name == "projections") 
							{
								// End of the projection list: if the name was not found,
								// actionProjectionName is still null and the check after the loop
								// returns null.
								isEnd = true;
							}
							else if (reader.Name == "zone" && isZoneFound) 
							{
								// The type text must already have been read when a zone closes,
								// because it picks the Zone constructor. LambertCCSec zones keep
								// both parallels and scale 1.0; other types keep scaleFactor and
								// get parallels of "0.0".
								isZoneFound = false;
								if (projType == "LambertCCSec")
									projZones.Add(new Zone(zNumber, zLatOrigin, zLonOrigin, zPCUpper, zPCLower, zFalseEasting, zFalseNorthing));
								else
									projZones.Add(new Zone(zNumber, zLatOrigin, zLonOrigin, zFalseEasting, zFalseNorthing, zScaleFactor));
								// Resets the per-zone values so the next zone starts from
								// defaults; the two parallels are not among them and carry over
								// into the next zone.
								zNumber = 0;
								zLatOrigin = "0.0";
								zLonOrigin = "0.0";
								zFalseEasting = "0.0";
								zFalseNorthing = "0.0";
								zScaleFactor = 1.0;
							}
							break;
						case XmlNodeType.Text:
							// Text is taken only inside the wanted projection; any conversion
							// failure is swallowed by the catch below and leaves the earlier value
							// in place.
							if (isProjectionFound) 
							{
								try 
								{
									switch (lastXmlName) 
									{
										case "comment": 
											projComment = reader.Value;
											break;
										case "type":
											projType = reader.Value;
											break;
										case "defaultZone":
											string vVal = reader.Value.ToString();
											// sourceFormat decides which direction the text fills:
											// Both or an empty attribute fills both, Geographic or
											// Projected fills one, and any other value drops the
											// text.
											switch (defaultZoneFormat)
											{
												case "":
												case "Both":
													projDefaultZoneGeoToProj = vVal;
													projDefaultZoneProjToGeo = vVal;
													break;
												case "Geographic":
													projDefaultZoneGeoToProj = vVal;
													break;
												case "Projected":
													projDefaultZoneProjToGeo = vVal;
													break;
											}
											break;
										case "zone":
											try 
											{
												// Text content of a zone element can also give its
												// number; non-numeric text is ignored.
												zNumber = Convert.ToInt32(reader.Value.ToString());
											} 
											catch
											{
											}
											break;
										case "latOrigin":
											zLatOrigin = reader.Value.ToString();
											break;
										case "lonOrigin":
											zLonOrigin = reader.Value.ToString();
											break;
										case "upperParallel":
											zPCUpper = reader.Value.ToString();
											break;
										case "lowerParallel":
											zPCLower = reader.Value.ToString();
											break;
										case "falseEasting":
											zFalseEasting = reader.Value.ToString();
											break;
										case "falseNorthing":
											zFalseNorthing = reader.Value.ToString();
											break;
										case "scaleFactor":
											// Parsed with the invariant culture, so "0.5" reads
											// the same on machines that write decimals with a
											// comma.
											zScaleFactor = Convert.ToDouble(reader.Value, System.Globalization.CultureInfo.InvariantCulture);
											break;
									}
								} 
								catch
								{
								}
							}
							break;
					}
				}
				reader.Close();
				reader = null;

				// Here actionProjectionName is either null or equal to projectionName, so this
				// returns null when nothing matched. Past it, the type text picks the subclass
				// below, and only the fallback base Projection call passes projComment.
				if (actionProjectionName == projectionName)
					actionProjectionName = projectionName;
				else
					return null;
			}
			catch(System.Exception )
			{
				// Any failure, such as a missing file or malformed XML, yields null.
				return null;
			}
			// Reached only when the name was found.
			if (projType == "TransMerc")
				return new dortavel.geodesy.georef.Projections.Mercator.Transverse(actionProjectionName, projType, projDefaultZone, projZones);
			else if (projType == "LambertCCTan") 
				return new dortavel.geodesy.georef.Projections.Lambert.ConformalConic_Tangent (actionProjectionName, projType, projDefaultZone, projZones);
			else if (projType == "LambertCCSec") 
				return new dortavel.geodesy.georef.Projections.Lambert.ConformalConic_Secant (actionProjectionName, projType, projDefaultZone, projZones);
			else if (projType == "LambertAEA") 
				return new dortavel.geodesy.georef.Projections.Lambert.AzimuthalEqualArea (actionProjectionName, projType, projDefaultZone, projZones);
			else if (projType == "SwissObliqueMerc") 
				return new dortavel.geodesy.georef.Projections.Mercator.ObliqueRosenmund (actionProjectionName, projType, projDefaultZone, projZones);
			else if (projType == "Bonne") 
				return new dortavel.geodesy.georef.Projections.Bonne (actionProjectionName, projType, projDefaultZone, projZones);
			else
				return new Projection(actionProjectionName, projComment, projType, projDefaultZone, projZones);
		}

		/// <summary>
		/// Obtient la dernière zone chargé (utilisé avec Bonne)
		/// </summary>
		/// <returns>La zone</returns>
		public Zone GetZoneParameters()
		{
			// Returns the only zone; with zero or several zones it returns a sentinel whose number
			// is -1.
			if (zones.Count == 1) 
			{
				return (Zone)zones[0];
			}
			else 
			{
				return new Zone(-1, "", "", "", "", 1.0);
			}
		}

		/// <summary>
		/// Obtient les paramètres d'une zone.
		/// </summary>
		/// <param name="number">Numéro de la zone.</param>
		/// <returns>La zone.</returns>
		public Zone GetZoneParameters(int number)
		{
			// With exactly one zone, that zone is returned whatever number is asked. Zones {3}
			// with number 7 give zone 3, while zones {3, 5} with number 7 give the -1 sentinel,
			// which Bonne treats as failure.
			if (zones.Count == 1) 
			{
				return (Zone)zones[0];
			}
			else 
			{
				foreach (Zone zone in zones) 
				{
					if (zone.number == number) 
					{
						return zone;
					}
				}
				return new Zone(-1, "", "", "", "", 1.0) ;
			}
		}

		/// <summary>
		/// Renvoi la liste des projections
		/// </summary>
		public static ArrayList GetList()
		{
			// Lazy load: the first call reads the dataset file. Later calls return the cached
			// list, including a partial one left by a read error, until ResetCache.
			if (projections == null)
			{
				return GetList(Transformation.GetDatasetsFilename());
			}
			else
			{
				return projections;
			}
		}

		/// <summary>
		/// Lit les projections depuis le fichier XML.
		/// </summary>
		private static ArrayList GetList(string xmlFile)
		{
			// Assigned before reading, so the cache is non-null even when the read fails partway.
			projections = new ArrayList();
			
			string current = "";
			string projName = "";
			string comment = "";
			string projType = "";
			ArrayList zones = new ArrayList();
			Zone zone;
			int zNumber = 0;
			string latOrigin = "0.0";
			string lonOrigin = "0.0";
			string falseEasting = "0.0";
			string falseNorthing = "0.0";
			string upperParallel = "0.0";
			string lowerParallel = "0.0";
			double scaleFactor = 1.0;
			DefaultZone defaultZone;
			string defaultZoneFormat = "Both";
			string projDefaultZoneProjToGeo = "0";
			string projDefaultZoneGeoToProj = "0";
			bool isReferences = false;
			bool isProjectionFound = false;
			bool isZoneFound = false;
			bool isEnd = false;
			try
			{
				XmlTextReader reader = new XmlTextReader (xmlFile);
				while (!isEnd && reader.Read()) 
				{
					switch (reader.NodeType) 
					{
						case XmlNodeType.Element :
							current = reader.Name;
							// The list starts at an element whose lowercased name is projections
							// and ends at a case-sensitive </projections>.
							if (current.ToLower() == "projections")
								isReferences = true;
							else if (current == "projection" && isReferences) 
							{
								isProjectionFound = true;
								// A missing name attribute throws, which ends the whole read at
								// the catch below with the list built so far.
								projName = reader.GetAttribute("name").ToString();
								// Each projection gets its own zones list, so cached projections
								// do not share zones. The comment and type are not reset here and
								// carry over from the previous projection when absent.
								zones = new ArrayList();
								zNumber = 0;
							}
							else if (current == "zone" && isProjectionFound)
							{
								isZoneFound = true;
								// Convert.ToInt32 returns 0 for a missing attribute, but
								// non-numeric text throws and ends the read.
								zNumber = Convert.ToInt32(reader.GetAttribute("number"));
							}
							else if (current == "defaultZone" && isProjectionFound) 
							{
								try 
								{
									defaultZoneFormat = reader.GetAttribute("sourceFormat").ToString();
								}
								catch(System.Exception ) 
								{
									defaultZoneFormat = "Both";
								}
							}
							break;
						case XmlNodeType.EndElement :
							// projType must already be read to pick the constructor. scaleFactor
							// and the zone strings are never reset, so a zone missing an element
							// inherits the value from the zone before it, even across projections.
							if (reader.Name == "zone" && isZoneFound) 
							{
								if (projType != "LambertCCSec")
									zone = new Zone(zNumber, latOrigin, lonOrigin, falseEasting, falseNorthing, scaleFactor);
								else
									zone = new Zone(zNumber, latOrigin, lonOrigin, upperParallel, lowerParallel, falseEasting, falseNorthing);
								zones.Add(zone);
								isZoneFound = false;
							}
							// Closing a projection snapshots its default zone, resets the
							// default-zone state for the next one and caches a base Projection
							// with the collected zones.
							if (reader.Name == "projection" && isProjectionFound) 
							{
								isProjectionFound = false;
								defaultZone = new DefaultZone(projDefaultZoneProjToGeo, projDefaultZoneGeoToProj);
								defaultZoneFormat = "Both";
								projDefaultZoneProjToGeo = "0";
								projDefaultZoneGeoToProj = "0";
								projections.Add(new Projection(projName, comment, projType, defaultZone, zones));
							}
							// Stops at the end of the list, so anything after it is not read.
							if (reader.Name == "projections") 
							{
								isReferences = false;
								isEnd = true;
							}
							break;
						case XmlNodeType.Text:
							if (isProjectionFound) 
							{
								try 
								{
									switch (current) 
									{
										case "comment": 
											comment = Convert.ToString(reader.Value);
											break;
										case "type":
											projType = Convert.ToString(reader.Value);
											break;
										case "defaultZone":
											string val = reader.Value.ToString();
											// Same sourceFormat rules as in GetProjectionFromFile:
											// Both or empty fills both directions, Geographic or
											// Projected fills one, and anything else drops the
											// text.
											switch (defaultZoneFormat)
											{
												case "":
												case "Both":
													projDefaultZoneGeoToProj = val;
													projDefaultZoneProjToGeo = val;
													break;
												case "Geographic":
													projDefaultZoneGeoToProj = val;
													break;
												case "Projected":
													projDefaultZoneProjToGeo = val;
													break;
											}
											break;
										case "latOrigin":
											latOrigin = Convert.ToString(reader.Value);
											break;
										case "lonOrigin":
											lonOrigin = Convert.ToString(reader.Value);
											break;
										case "falseEasting":
											falseEasting = Convert.ToString(reader.Value);
											break;
										case "falseNorthing":
											falseNorthing = Convert.ToString(reader.Value);
											break;
										case "scaleFactor":
											scaleFactor = Convert.ToDouble(reader.Value, System.Globalization.CultureInfo.InvariantCulture);
											break;
										case "upperParallel":
											upperParallel = Convert.ToString(reader.Value);
											break;
										case "lowerParallel":
											lowerParallel = Convert.ToString(reader.Value);
											break;
									}
								} 
								catch
								{
								}
							}
							break;
					}
				}
				reader.Close();
				reader = null;
			}
			catch (System.Exception e)
			{
				// Errors are only printed; the partly filled list is still returned and stays
				// cached.
				System.Console.WriteLine(e.Message.ToString());
			}
			return projections;
		}


		public static void ResetCache()
		{
			// Clears the cache so the next GetList or GetByName rereads the file; call it after an
			// edit method for the cache to see the change.
			projections = null;
		}


		/// <summary>
		/// Recherche une projection par le nom (test insésible à la case).
		/// </summary>
		/// <param name="name">Nom de la projection.</param>
		/// <returns>La projection ou null si elle n'a pas été trouvée.</returns>
		public static Projection GetByName(string name)
		{
			// Loads the cache on first use. Both names are lowercased for the comparison, and the
			// first match is returned.
			if (projections == null)
			{
				projections = GetList();
			}
			foreach (Projection proj in projections) 
			{
				if (proj.name.ToLower() == name.ToLower()) 
					return proj;
			}
			return null;
		}

		/// <summary>
		/// Recherche une zone par le numéro (Attention! la projection doit être chargé).
		/// </summary>
		/// <param name="number">Le numéro de la zone.</param>
		public Zone GetZoneByNumber(int number)
		{
			// Unlike GetZoneParameters there is no single-zone shortcut: only an exact number
			// match is returned. Otherwise the result is a sentinel with number -1, null origin
			// and offset strings and scale 0.0.
			foreach (Zone zone in zones) 
			{
				if (zone.number == number) return zone;
			}
			
			return new Zone(-1, null, null, null, null, 0.0);
		}

		/// <summary>
		/// Modifie une projection dans le fichier de données.
		/// </summary>
		/// <param name="oldName">Ancien nom de la projection.</param>
		/// <returns>true=modification faite avec succès.</returns>
		public bool SetInFile(string oldName)
		{
			// Writes to the file named by Transformation.GetDatasetsFilename; the other
			// parameterless file overloads below do the same.
			return SetInFile(oldName, Transformation.GetDatasetsFilename());
		}


		/// <summary>
		/// Modifie une projection dans le fichier XML des données.
		/// </summary>
		/// <param name="oldName">Ancien nom de la projection.</param>
		/// <param name="xmlFile">Nom du fichier XML.</param>
		/// <returns>true=modification faite avec succès.</returns>
		public bool SetInFile(string oldName, string xmlFile)
		{
			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(xmlFile);
				// Requires exactly one projections element; otherwise nothing is changed and false
				// is returned.
				XmlNodeList xmlProjections = xmlDoc.GetElementsByTagName("projections");
				if (xmlProjections.Count != 1)
					return false;

				XmlNode oldProjectionXmlNode = null;
				ArrayList oldZonesXmlNode = new ArrayList();
				ArrayList oldCommentsXmlNode = new ArrayList();
				// A null oldName adds a new projection; a name with no match also ends up appended
				// as new.
				if (oldName != null)
				{
					foreach (XmlNode projectionXmlNode in xmlProjections.Item(0).ChildNodes) 
					{
						// Matching is case-sensitive. A projection element without a name
						// attribute throws here, and the call returns false.
						if (projectionXmlNode.Name == "projection" && projectionXmlNode.Attributes["name"].Value == oldName) 
						{
							oldProjectionXmlNode = projectionXmlNode;
							projectionXmlNode.Attributes["name"].Value = this.name;
							// Only zone children and XML comments of the old element are kept.
							// Type, comment and defaultZone are rebuilt from this object, and the
							// in-memory zones list is never written.
							for (int i = 0; i < projectionXmlNode.ChildNodes.Count; i++) 
							{
								if (projectionXmlNode.ChildNodes[i].Name == "zone")
									oldZonesXmlNode.Add(projectionXmlNode.ChildNodes[i]);
								else if (projectionXmlNode.ChildNodes[i].NodeType == XmlNodeType.Comment)
									oldCommentsXmlNode.Add(projectionXmlNode.ChildNodes[i]);
							}
							break;
						}
					}
				}
				// Output order is type, old XML comments, comment, default zone elements, then
				// zones, so the readers see the type before any zone closes.
				XmlNode projectionXmlNodeNew = xmlDoc.CreateNode(XmlNodeType.Element,"projection", "");
				XmlAttribute projectionXmlNameAttribute = xmlDoc.CreateAttribute("name");
				projectionXmlNameAttribute.InnerText = this.name;
				projectionXmlNodeNew.Attributes.Append(projectionXmlNameAttribute);
				XmlNode projectionXmlTypeAttribute = xmlDoc.CreateNode(XmlNodeType.Element, "type", "");
				projectionXmlTypeAttribute.InnerText = this.type;
				projectionXmlNodeNew.AppendChild(projectionXmlTypeAttribute);
				// AppendChild moves each old node out of the old element into the new one.
				foreach (XmlNode projectionXmlCommentAttribute in oldCommentsXmlNode)
					projectionXmlNodeNew.AppendChild(projectionXmlCommentAttribute);
				if (this.comment != "")
				{
					projectionXmlTypeAttribute = xmlDoc.CreateNode(XmlNodeType.Element, "comment", "");
					projectionXmlTypeAttribute.InnerText = this.comment;
					projectionXmlNodeNew.AppendChild(projectionXmlTypeAttribute);
				}
				// An empty or "0" expression counts as absent. Equal values give one defaultZone
				// without sourceFormat, which is read back as Both. Different values give a
				// Geographic and a Projected element, only one present gives one tagged element,
				// and none gives no element, which the readers turn back into "0".
				if (defaultZone.geoToProj != "" && defaultZone.geoToProj != "0") 
				{
					if (defaultZone.projToGeo != "" && defaultZone.projToGeo != "0")
					{
						if (defaultZone.geoToProj == defaultZone.projToGeo) 
						{
							projectionXmlTypeAttribute = xmlDoc.CreateNode(XmlNodeType.Element, "defaultZone", "");
							projectionXmlTypeAttribute.InnerText = defaultZone.geoToProj;
							projectionXmlNodeNew.AppendChild(projectionXmlTypeAttribute);
						} 
						else 
						{
							projectionXmlTypeAttribute = xmlDoc.CreateNode(XmlNodeType.Element, "defaultZone", "");
							projectionXmlTypeAttribute.InnerText = defaultZone.geoToProj;
							projectionXmlNameAttribute = xmlDoc.CreateAttribute("sourceFormat");
							projectionXmlNameAttribute.InnerText = "Geographic";
							projectionXmlTypeAttribute.Attributes.Append(projectionXmlNameAttribute);
							projectionXmlNodeNew.AppendChild(projectionXmlTypeAttribute);

							projectionXmlTypeAttribute = xmlDoc.CreateNode(XmlNodeType.Element, "defaultZone", "");
							projectionXmlTypeAttribute.InnerText = defaultZone.projToGeo;
							projectionXmlNameAttribute = xmlDoc.CreateAttribute("sourceFormat");
							projectionXmlNameAttribute.InnerText = "Projected";
							projectionXmlTypeAttribute.Attributes.Append(projectionXmlNameAttribute);
							projectionXmlNodeNew.AppendChild(projectionXmlTypeAttribute);
						}
					} 
					else 
					{
						projectionXmlTypeAttribute = xmlDoc.CreateNode(XmlNodeType.Element, "defaultZone", "");
						projectionXmlTypeAttribute.InnerText = defaultZone.geoToProj;
						projectionXmlNameAttribute = xmlDoc.CreateAttribute("sourceFormat");
						projectionXmlNameAttribute.InnerText = "Geographic";
						projectionXmlTypeAttribute.Attributes.Append(projectionXmlNameAttribute);
						projectionXmlNodeNew.AppendChild(projectionXmlTypeAttribute);
					}
				} 
				else 
				{
					if (defaultZone.projToGeo != "" && defaultZone.projToGeo != "0")
					{
						projectionXmlTypeAttribute = xmlDoc.CreateNode(XmlNodeType.Element, "defaultZone", "");
						projectionXmlTypeAttribute.InnerText = defaultZone.projToGeo;
						projectionXmlNameAttribute = xmlDoc.CreateAttribute("sourceFormat");
						projectionXmlNameAttribute.InnerText = "Projected";
						projectionXmlTypeAttribute.Attributes.Append(projectionXmlNameAttribute);
						projectionXmlNodeNew.AppendChild(projectionXmlTypeAttribute);
					}
				}
				if (oldZonesXmlNode.Count > 0)
				{
					foreach (XmlNode projectionXmlZone in oldZonesXmlNode)
						projectionXmlNodeNew.AppendChild(projectionXmlZone);
				}
				// Replacing in place keeps the projection's position among its siblings.
				if (oldProjectionXmlNode == null)
					xmlProjections.Item(0).AppendChild(projectionXmlNodeNew);
				else
					oldProjectionXmlNode.ParentNode.ReplaceChild(projectionXmlNodeNew, oldProjectionXmlNode);
				// Any exception while loading, editing or saving returns false instead.
				xmlDoc.Save(xmlFile);
				return true;
			}
			catch(System.Exception )
			{
				return false;
			}
		}

		/// <summary>
		/// Supprime une projection dans le fichier.
		/// </summary>
		/// <returns>true=suppresion faite avec succès.</returns>
		public bool DeleteInFile()
		{
			return DeleteInFile(Transformation.GetDatasetsFilename());
		}


		/// <summary>
		/// Supprime une projection dans le fichier.
		/// </summary>
		/// <param name="xmlFile">Nom du fichier XML.</param>
		/// <returns>true=suppresion faite avec succès.</returns>
		public bool DeleteInFile(string xmlFile)
		{
			// Deletes the first projection whose name attribute equals this name,
			// case-sensitively. The file is saved even when nothing matched, and the result tells
			// whether one was removed.
			bool res = false;
			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(xmlFile);
				XmlNodeList xmlProjections = xmlDoc.GetElementsByTagName("projections");
				if (xmlProjections.Count != 1)
					return false;

				foreach (XmlNode projectionXmlNode in xmlProjections.Item(0).ChildNodes) 
				{
					if (projectionXmlNode.Name == "projection" && projectionXmlNode.Attributes["name"].Value == name) 
					{
						projectionXmlNode.ParentNode.RemoveChild(projectionXmlNode);
						res = true;
						break;
					}
				}
				xmlDoc.Save(xmlFile);
				return res;
			}
			catch(System.Exception )
			{
				return false;
			}
		}

		/// <summary>
		/// Clone une zone (Attention! le nouveau numéro ne doit pas déjà exister).
		/// </summary>
		/// <param name="zone">Zone a cloner.</param>
		/// <param name="newNumber">Nouveau numéro de la zone.</param>
		/// <returns>true=clonage fait avec succès.</returns>
		public bool CloneZoneInFile(ref Zone zone, int newNumber)
		{
			return CloneZoneInFile(ref zone, newNumber, Transformation.GetDatasetsFilename());
		}


		/// <summary>
		/// Clone une zone (Attention! le nouveau numéro ne doit pas déjà exister).
		/// </summary>
		/// <param name="zone">Zone a cloner.</param>
		/// <param name="newNumber">Nouveau numéro de la zone.</param>
		/// <param name="xmlFile">Nom du fichier XML.</param>
		/// <returns>true=clonage fait avec succès.</returns>
		public bool CloneZoneInFile(ref Zone zone, int newNumber, string xmlFile)
		{
			// Returns true even when no zone matched; only an exception or a wrong projections
			// count gives false.
			try 
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(xmlFile);
				XmlNodeList xmlProjections = xmlDoc.GetElementsByTagName("projections");
				if (xmlProjections.Count != 1)
					return false;

				foreach (XmlNode projectionXmlNode in xmlProjections.Item(0).ChildNodes) 
				{
					if (projectionXmlNode.Name == "projection" && projectionXmlNode.Attributes["name"].Value == name) 
					{
						foreach (XmlNode projectionXmlSubNode in projectionXmlNode.ChildNodes) 
						{
							if (projectionXmlSubNode.Name == "zone") 
							{
								string zNumber = "0";
								bool isNumber = false; 
								try 
								{
									// A zone without a number attribute is treated as number 0, so
									// it matches a zone whose number is 0.
									zNumber = projectionXmlSubNode.Attributes["number"].Value;
									isNumber = true;
								} 
								catch 
								{
								}
								if (zNumber == zone.number.ToString()) 
								{
									// The deep copy keeps the old number and goes to the end,
									// while the original in place gets newNumber; newNumber 0
									// removes the attribute instead. For example, cloning zone 2
									// to 5 leaves zone 5 where 2 was and a copy numbered 2 at the
									// end.
									XmlNode newNode = projectionXmlSubNode.Clone();
									if (isNumber && newNumber != 0)
										projectionXmlSubNode.Attributes["number"].Value = newNumber.ToString(); 
									else 
									{
										if (newNumber == 0) 
										{
											projectionXmlSubNode.Attributes.Remove(projectionXmlSubNode.Attributes["number"]);
										} 
										else 
										{
											XmlAttribute nAttr = xmlDoc.CreateAttribute( "number" );
											nAttr.InnerText = newNumber.ToString();
											projectionXmlSubNode.Attributes.Append( nAttr );
										}
									}
									projectionXmlSubNode.ParentNode.AppendChild(newNode);
									break;
								}
							}
						}
					}
				}
				xmlDoc.Save(xmlFile);
				return true;
			}
			catch(System.Exception )
			{
				return false;
			}
		}
	

		/// <summary>
		/// Mise a jours d'une zone (Attention! la zone doit déjà exister).
		/// </summary>
		/// <param name="oldNumber">Ancien numéro de la zone à mètre a jours.</param>
		/// <param name="zone">Zone contenant les information de la nouvelle zone.</param>
		/// <returns>true=modification faite avec succès.</returns>
		public bool SetZoneInFile(int oldNumber, ref Zone zone)
		{
			return SetZoneInFile(oldNumber, ref zone, Transformation.GetDatasetsFilename());
		}


		/// <summary>
		/// Mise a jours d'une zone (Attention! la zone doit déjà exister).
		/// </summary>
		/// <param name="oldNumber">Ancien numéro de la zone à mètre a jours.</param>
		/// <param name="zone">Zone contenant les information de la nouvelle zone.</param>
		/// <param name="xmlFile">Nom du fichier XML.</param>
		/// <returns>true=modification faite avec succès.</returns>
		public bool SetZoneInFile(int oldNumber, ref Zone zone, string xmlFile)
		{

			// Result is true only when a zone was added or updated; the file is saved either way.
			bool res = false;
			try 
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(xmlFile);
				XmlNodeList xmlProjections = xmlDoc.GetElementsByTagName("projections");
				if (xmlProjections.Count != 1)
					return false;

				foreach (XmlNode projectionXmlNode in xmlProjections.Item(0).ChildNodes) 
				{
					if (projectionXmlNode.Name == "projection" && projectionXmlNode.Attributes["name"].Value == name) 
					{
						// The replacement child elements are built once from zone, then attached
						// either to a new zone element or to the matched one.
						XmlNode projectionXmlNodelng0N = xmlDoc.CreateNode(XmlNodeType.Element,"lonOrigin","");
						projectionXmlNodelng0N.InnerText = zone.lonOrigin;
						XmlNode projectionXmlNodelat0N = xmlDoc.CreateNode(XmlNodeType.Element, "latOrigin", "");
						projectionXmlNodelat0N.InnerText = zone.latOrigin;
						XmlNode projectionXmlNodelatParallelUN = null;
						XmlNode projectionXmlNodelatParallelLN = null;
						if (type == "LambertCCSec") 
						{
							projectionXmlNodelatParallelUN = xmlDoc.CreateNode(XmlNodeType.Element, "upperParallel", "");
							projectionXmlNodelatParallelUN.InnerText = zone.lowerParallel;
							projectionXmlNodelatParallelLN = xmlDoc.CreateNode(XmlNodeType.Element, "lowerParallel", "");
							projectionXmlNodelatParallelLN.InnerText = zone.upperParallel;
						}
						XmlNode projectionXmlNodeeFalseN = xmlDoc.CreateNode(XmlNodeType.Element, "falseEasting", "");
						projectionXmlNodeeFalseN.InnerText = zone.falseEasting;
						XmlNode projectionXmlNodenFalseN = xmlDoc.CreateNode(XmlNodeType.Element, "falseNorthing", "");
						projectionXmlNodenFalseN.InnerText = zone.falseNorthing;
						XmlNode projectionXmlNodescaleN = xmlDoc.CreateNode(XmlNodeType.Element, "scaleFactor", "");
						// Written with the invariant culture, so the readers, which parse it the
						// same way, get it back unchanged.
						projectionXmlNodescaleN.InnerText = zone.scaleFactor.ToString(System.Globalization.CultureInfo.InvariantCulture);

						// oldNumber -1 means add a zone. When zone.number is 0, all existing zones
						// are removed first, looping backwards so removals do not shift the
						// indices still to visit.
						if (oldNumber == -1) 
						{
							if (zone.number == 0) 
							{
								for (int i = projectionXmlNode.ChildNodes.Count - 1; i >= 0; i--) 
								{
									if (projectionXmlNode.ChildNodes[i].Name == "zone")
										projectionXmlNode.RemoveChild(projectionXmlNode.ChildNodes[i]);
								}
							}
							XmlNode projectionXmlZoneNode1 = xmlDoc.CreateNode(XmlNodeType.Element, "zone", "");
							XmlAttribute projectionXmlZoneNumberAttribute = xmlDoc.CreateAttribute("number");
							projectionXmlZoneNumberAttribute.InnerText = zone.number.ToString();
							projectionXmlZoneNode1.Attributes.Append(projectionXmlZoneNumberAttribute);
							projectionXmlZoneNode1.AppendChild(projectionXmlNodelng0N);
							projectionXmlZoneNode1.AppendChild(projectionXmlNodelat0N);
							if (type == "LambertCCSec") 
							{
								projectionXmlZoneNode1.AppendChild(projectionXmlNodelatParallelLN);
								projectionXmlZoneNode1.AppendChild(projectionXmlNodelatParallelUN);
							}
							projectionXmlZoneNode1.AppendChild(projectionXmlNodeeFalseN);
							projectionXmlZoneNode1.AppendChild(projectionXmlNodenFalseN);
							// scaleFactor is written only for types other than LambertCCSec,
							// matching the readers, which ignore it for that type.
							if (type != "LambertCCSec")
								projectionXmlZoneNode1.AppendChild(projectionXmlNodescaleN);
							projectionXmlNode.AppendChild(projectionXmlZoneNode1);
							res = true;
							break;
						}

						foreach (XmlNode projectionXmlZoneNode in projectionXmlNode.ChildNodes) 
						{
							if (projectionXmlZoneNode.Name == "zone") 
							{
								// A zone without a number attribute compares as "0".
								string zoneNumberValue = "0";
								bool isNumber = false; 
								try 
								{
									zoneNumberValue = projectionXmlZoneNode.Attributes["number"].Value;
									isNumber = true;
								} 
								catch 
								{
								}
								if (zoneNumberValue == oldNumber.ToString()) 
								{
									if (isNumber && zone.number != 0)
										projectionXmlZoneNode.Attributes["number"].Value = zone.number.ToString(); 
									else 
									{
										if (zone.number == 0) 
										{
											projectionXmlZoneNode.Attributes.Remove(projectionXmlZoneNode.Attributes["number"]);
										} 
										else 
										{
											XmlAttribute nAttr = xmlDoc.CreateAttribute( "number" );
											nAttr.InnerText = zone.number.ToString();
											projectionXmlZoneNode.Attributes.Append( nAttr );
										}
									}
									// Clears every child of the matched zone, backwards so indices
									// stay valid, so any child element not rebuilt below is
									// dropped.
									for (int i = projectionXmlZoneNode.ChildNodes.Count - 1; i >= 0 ; i--) 
										projectionXmlZoneNode.RemoveChild(projectionXmlZoneNode.ChildNodes[i]);

									projectionXmlZoneNode.AppendChild(projectionXmlNodelng0N);
									projectionXmlZoneNode.AppendChild(projectionXmlNodelat0N);
									if (type == "LambertCCSec") 
									{
										projectionXmlZoneNode.AppendChild(projectionXmlNodelatParallelLN);
										projectionXmlZoneNode.AppendChild(projectionXmlNodelatParallelUN);
									}
									projectionXmlZoneNode.AppendChild(projectionXmlNodeeFalseN);
									projectionXmlZoneNode.AppendChild(projectionXmlNodenFalseN);
									if (type != "LambertCCSec")
										projectionXmlZoneNode.AppendChild(projectionXmlNodescaleN);
									res = true;
									break;
								}
							}
						}
						break;
					}
				}
				xmlDoc.Save(xmlFile);
				// Saved even when no projection or zone matched.
				return res;
			} 
			catch(System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Clone la projection.
		/// </summary>
		/// <param name="newName">Nouveau nom de la projection.</param>
		/// <returns>true=le clonage c'est bien passé.</returns>
		public bool CloneInFile(string newName)
		{
			return CloneInFile(newName, Transformation.GetDatasetsFilename());
		}


		/// <summary>
		/// Clone la projection.
		/// </summary>
		/// <param name="newName">Nouveau nom de la projection.</param>
		/// <param name="xmlFile">Nom du fichier XML.</param>
		/// <returns>true=le clonage c'est bien passé.</returns>
		public bool CloneInFile(string newName, string xmlFile)
		{
			try 
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(xmlFile);
				XmlNodeList xmlProjections = xmlDoc.GetElementsByTagName("projections");
				if (xmlProjections.Count != 1)
					return false;

				foreach (XmlNode projectionXmlNode in xmlProjections.Item(0).ChildNodes) 
				{
					if (projectionXmlNode.Name == "projection" && projectionXmlNode.Attributes["name"].Value == name) 
					{
						// Clone deep-copies the element with all its zones, and the renamed copy
						// is appended at the end of the list. True is returned even if this name
						// was not found.
						XmlNode newNode = projectionXmlNode.Clone();
						newNode.Attributes["name"].Value = newName;
						projectionXmlNode.ParentNode.AppendChild(newNode);
						break;
					}
				}
				xmlDoc.Save(xmlFile);
				return true;
			} 
			catch (System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Supprime une zone.
		/// </summary>
		/// <param name="zone">Zone a supprimer.</param>
		/// <returns>
		/// true=la suppression c'est bien passé.
		/// </returns>
		public bool DeleteZoneInFile(ref Zone zone)
		{
			return DeleteZoneInFile(ref zone, Transformation.GetDatasetsFilename());
		}


		/// <summary>
		/// Supprime une zone.
		/// </summary>
		/// <param name="xmlFile">Nom du fichier XML.</param>
		/// <param name="zone">Zone a supprimer.</param>
		/// <returns>
		/// true=la suppression c'est bien passé.
		/// </returns>
		public bool DeleteZoneInFile(ref Zone zone, string xmlFile)
		{
			// Result tells whether a zone was removed; the file is saved either way.
			bool res = false;
			try 
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(xmlFile);
				XmlNodeList xmlProjections = xmlDoc.GetElementsByTagName("projections");
				if (xmlProjections.Count != 1)
					return false;

				foreach (XmlNode projectionXmlNode in xmlProjections.Item(0).ChildNodes) 
				{
					if (projectionXmlNode.Name == "projection" && projectionXmlNode.Attributes["name"].Value == name) 
					{
						foreach (XmlNode projectionXmlSubNode in projectionXmlNode.ChildNodes) 
						{
							// Reaching a zone element without a number attribute throws, so the
							// call returns false. Only the first matching zone in each matching
							// projection is removed.
							if (projectionXmlSubNode.Name == "zone" && projectionXmlSubNode.Attributes["number"].Value == zone.number.ToString()) 
							{
								projectionXmlSubNode.ParentNode.RemoveChild(projectionXmlSubNode);
								res = true;
								break;
							}
						}
					}
				}
				xmlDoc.Save(xmlFile);
				return res;
			}
			catch(System.Exception )
			{
				return false;
			}
		}
		
		#region FOOT_POINT_EQUATION

		/// <summary>
		/// Distance de l'équateur au méridien ...
		/// </summary>
		protected static double MeridianArcLen(double phi, double a, double e2)
		{
			// Meridian arc length from the equator to latitude phi in radians, as a series in e2
			// up to e2^4. With e2 = 0 only A0 = 1 remains, giving a·phi, for example a·π/2 at phi
			// = π/2.
			double e4 = e2 * e2;
			double e6 = e4 * e2;
			double e8 = e6 * e2;

			double A0 = 1.0 - e2 / 4.0 - 3*e4 / 64.0 - 5*e6 / 256.0 - 175*e8/16384.0;
			double A2 = 3.0/8.0 * (e2 + e4 / 4.0 + 15* e6/128.0 - 455*e8/4096.0);
			double A4 = 15.0/256.0 * (e4 + 3.0*e6/4.0 - 77.0*e8/128.0);
			double A6 = 35.0/3072.0 * (e6- 41.0 *e8/32.0);
			double A8 = (-315.0)*e8/131072.0 ;
			
			// FootPointLat repeats these coefficients and this sum, so the two must change
			// together for the inversion to match.
			double m = a * (A0 * phi - A2 * Math.Sin(2.0 * phi) + A4 * Math.Sin(4.0 * phi) - A6 * Math.Sin(6.0 * phi) + A8 * Math.Sin(8.0 * phi));

			return m;

		}

		/// <summary>
		/// Calcule la latitude du point pied à partir de la longueur d'arc de méridien.
		/// </summary>
		public static double FootPointLat(double x, double a, double e2)
		{
			// Inverts MeridianArcLen by Newton's method, finding the latitude whose arc length
			// equals x.
			double e4 = e2 * e2;
			double e6 = e4 * e2;
			double e8 = e6 * e2;

			double A0 = 1.0 - e2 / 4.0 - 3*e4 / 64.0 - 5*e6 / 256.0 - 175*e8/16384.0;
			double A2 = 3.0/8.0 * (e2 + e4 / 4.0 + 15* e6/128.0 - 455*e8/4096.0);
			double A4 = 15.0/256.0 * (e4 + 3.0*e6/4.0 - 77.0*e8/128.0);
			double A6 = 35.0/3072.0 * (e6- 41.0 *e8/32.0);
			double A8 = (-315.0)*e8/131072.0 ;
	
			// The start guess x/a is exact for a sphere: with e2 = 0 the first step is zero and
			// the loop stops at once.
			double φ = x / a;
			double it = 0;
	
			for(int i = 0; i < 100000;i++)
			{
				// Newton step: the arc-length error divided by the derivative of the arc series
				// with respect to the latitude.
				it = (a * (A0 *φ - A2 * Math.Sin(2.0*φ) + A4 * Math.Sin(4.0*φ) - A6  * Math.Sin(6.0*φ) + A8 * Math.Sin(8.0*φ)) - x) / (a * (A0 - 2.0 * A2 * Math.Cos(2.0 *φ) + A4*4.0*Math.Cos(4.0*φ) - A6*6.0*Math.Cos(6.0*φ) + A8*8.0*Math.Cos(8.0*φ)));
				φ = φ - it;
				// Stops once a step falls below 1e-11 radians. Otherwise the cap of 100000 steps
				// ends the loop and the last estimate is returned, as happens for NaN input.
				if(Math.Abs(it) < 1e-11)
				{
					break;
				}
			}

			return φ;
		}

		#endregion

	}
}
