using System;
using System.Collections.Generic;
using dortavel.geodesy.chgeo.v04r;
using dortavel.geodesy.chgeo.v98r;
using dortavel.geodesy.fineltra;
using dortavel.geodesy.gpsref;
using dortavel.geodesy.htrans;

namespace dortavel.geodesy.reframe {

	/// <summary>
	/// Summary description for CReframe.
	/// CReframe object provides methods for data frame conversion:
	/// Available frames:
	/// {LV03(Military)|LV95}x{LN02|LHN95|Ellipsoid|CHGeo98}
	/// </summary>
	public class Reframe
	{


		/// <summary>
        /// datasets directory inside application containing resource file
        /// </summary>
        static string _datasetsDir = null;

		/// <summary>
		/// resource file, must be unique: one file only!!!
		/// </summary>
        static string _datasetsFileName = "dortavel.data.dll";

        internal static string DatasetsDir { 
            get 
            {
                return _datasetsDir;
            } 
        }

        internal static string DatasetsFile { get { return _datasetsFileName; } }


	
		/// <summary>
		/// altimetric frame enum
		/// </summary>
		public enum AltimetricFrame{LN02, LHN95, Ellipsoid, CHGeo98, None}


		/// <summary>
		/// planimetric frame enum
		/// </summary>
		public enum PlanimetricFrame{LV03_Military, LV95, LV03_Civil, 
            UTM31,UTM32,ETRF93, ETRF93_D, ETRF93_DM, ETRF93_DMS, ETRF93_G }


		/// <summary>
		/// CReframe constructor
		/// </summary>
		public Reframe()
		{
		}


		/// <summary>
		/// Request frame conversion
		/// Altimetry will be transformed only for pos in switzerland, where swiss vertical grids "htrans" and "chgeo04" are available
		/// </summary>
		/// <param name="east">[x m] / [lon dec.deg]</param>
		/// <param name="north">[y m] / [lat dec.deg]</param>
		/// <param name="height">[h m]</param>
		/// <param name="plaFrameIn">original planimetric frame</param>
		/// <param name="plaFrameOut">wished planimetric frame</param>
		/// <param name="altFrameIn">original altimetric frame</param>
		/// <param name="altFrameOut">wished altimetric frame</param>
		/// <returns>return false if error appeared</returns>
        public Boolean ComputeReframe(ref double east, ref double north, ref double height,
			PlanimetricFrame plaFrameIn, PlanimetricFrame plaFrameOut,
			AltimetricFrame altFrameIn, AltimetricFrame altFrameOut)
		{
            // A fresh grid evaluator is built per call, so nothing is shared between calls through
            // this object.
            CFineltra computeFineltra = new CFineltra();
			Boolean planiChanged = (plaFrameIn != plaFrameOut);
			Boolean altiChanged = (altFrameIn != altFrameOut);

			bool bFinlertraError = false;
			bool bVertGridError = false;

			if (planiChanged)
			{
				if (altiChanged) // Lagewechsel und Höhenwechsel
				{
					if (plaFrameIn == PlanimetricFrame.LV95)
					{															// LV95 -> LV03|LV03_Civil
						// LV95 coordinates are shifted to LV03 before the height step, so the
						// height grids are always queried with LV03 positions.
						bFinlertraError = ! computeFineltra.computeFineltra(ref east, ref north, CFineltra.FineltraTransformation.LV95toLV03);
						try
						{
							// Runs after the planimetric shift on purpose: the height grids are
							// indexed by LV03 coordinates, not LV95.
							TransformAltimetry(ref height, east, north, altFrameIn, altFrameOut);
						}
						catch ( System.IndexOutOfRangeException e)
						{
							bVertGridError=true;
						}
							
						// The civil frame differs from the military one only by a constant offset,
						// e.g. 2600000/1200000 in LV95 gives about 600000/200000 in LV03 military
						// and about 0/0 in civil.
						if (plaFrameOut == PlanimetricFrame.LV03_Civil)
						{
							east  -= 600000.0;
							north -= 200000.0;
						}
					}///\if LV95->LV03
					else
					{															//2: LV03|LV03_Civil -> LV95
						// Civil input is first lifted to military LV03 so the height grids and the
						// grid shift both see full LV03 coordinates.
						if (plaFrameIn == PlanimetricFrame.LV03_Civil)
						{
							east += 600000.0;
							north += 200000.0;
							plaFrameIn = PlanimetricFrame.LV03_Military;
						}
						try
						{
							// Height is transformed before the LV03 to LV95 shift, while
							// east/north are still in LV03.
							TransformAltimetry(ref height, east, north, altFrameIn, altFrameOut);
						}
						catch ( System.IndexOutOfRangeException e)
						{
							bVertGridError=true;
						}
						if (plaFrameIn != plaFrameOut)		//LV03->LV95. else nothing to do
						{
							// Reached only with output LV95 here, so this guard always passes on
							// this branch; the pure offset case LV03 military to civil never calls
							// the grid shift.
							if (plaFrameIn != PlanimetricFrame.LV03_Military || plaFrameOut != PlanimetricFrame.LV03_Civil) 
							{
								bFinlertraError = ! computeFineltra.computeFineltra(ref east, ref north, CFineltra.FineltraTransformation.LV03toLV95);
							}
						}
						if (plaFrameOut == PlanimetricFrame.LV03_Civil)
						{
							east -= 600000.0;
							north -= 200000.0;
						}
					}
				}
				else														// no height transformation, planimetric transform only
				{//lv03/civil/lv95
					// Normalise civil input to military LV03 first, so every later step deals with
					// one LV03 form.
					if (plaFrameIn == PlanimetricFrame.LV03_Civil)
					{
						east += 600000.0;
						north += 200000.0;
						plaFrameIn = PlanimetricFrame.LV03_Military;
					}
					if (plaFrameIn != plaFrameOut) 
					{//lv03->lv95
						if (plaFrameIn != PlanimetricFrame.LV03_Military || plaFrameOut != PlanimetricFrame.LV03_Civil) 
						{//no computing needed lv03->lv03civil
							// Casts the frame enum directly to the shift enum, so this relies on
							// the member order of PlanimetricFrame matching FineltraTransformation
							// for LV03_Military and LV95; reordering either enum changes which
							// shift is applied.
							bFinlertraError = ! computeFineltra.computeFineltra(ref east, ref north, (CFineltra.FineltraTransformation)plaFrameIn);
						}
					}
					// The offset is removed last, after any grid shift, because the shift works on
					// military LV03 values.
					if (plaFrameOut == PlanimetricFrame.LV03_Civil)
					{
						east -= 600000.0;
						north -= 200000.0;
					}
				}
			}
			else if (altiChanged) //altiChanged only
			{
				// Copies are used so that only the height changes; the caller's east/north stay in
				// their input frame.
				double xx = east;
				double yy = north;

				// The input frame is not trusted for the height lookup; the position is tested
				// against the LV03 area first, then LV95, then the civil LV03 area, and turned
				// into military LV03.
				if ( ! CFineltra.CheckBorderLV03( xx, yy) )
				{
					//ev. lv95?
					if ( CFineltra.CheckBorderLV95( xx, yy) )
					{
						bFinlertraError = ! computeFineltra.computeFineltra( ref xx, ref yy, CFineltra.FineltraTransformation.LV95toLV03);
					}
					//ev. ZIC?
					else if( CFineltra.CheckBorderLV03ZI( xx, yy) )
					{
						xx += 600000.0;
						yy += 200000.0;
					}
				}

				try
				{
					TransformAltimetry(ref height, xx, yy, altFrameIn, altFrameOut);
				}
				catch ( System.IndexOutOfRangeException e)
				{
					bVertGridError=true;
				}
			}

			// A grid shift failure alone only makes the method return false; an exception is
			// thrown only when the height grid lookup failed.
			if (bVertGridError)
			{
				if (bFinlertraError)
				{
					// The reported coordinates are the values after any shift already done, not
					// necessarily the caller's input.
					throw new System.ArgumentOutOfRangeException("Planimetry and altimetry could not be transformed: coordinates " + east.ToString("0.000") + "/" + north.ToString("0.000") + " outside CHENyx06 and height grids!" );
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Altimetry could not be transformed: coordinates " + east.ToString("0.000") + "/" + north.ToString("0.000") + " outside height grids!" );
				}
			}

			computeFineltra = null;
			return ! bFinlertraError;
		}


		/// <summary>
		/// Transform height only
		/// height transformation into aquation /LTJ ellipsoid
		//	LHN95, HTRANS
		//	swiss geoid CHGeo98, CHGeo2004
		//	LN02
		/// </summary>
		/// <param name="height"></param>
		/// <param name="east"></param>
		/// <param name="north"></param>
		/// <param name="altFrameIn"></param>
		/// <param name="altFrameOut"></param>
		private static void TransformAltimetry(ref double height, double east, double north, 
			AltimetricFrame altFrameIn, AltimetricFrame altFrameOut)
		{
			// All three models are built every call even though a given pair of frames uses only
			// some of them.
			CHtrans hTrans= new CHtrans();
			CGeoid swissGeoidTrans = new CGeoid();
			CGeoid98 geoid98 = new CGeoid98();

			if (altFrameIn == AltimetricFrame.LN02)
			{		
				// LN02 is always taken to LHN95 first, since every other height frame is reached
				// from LHN95.
				hTrans.computeHtrans(ref height, east, north, CHtrans.HeightTransformation.LN02toLHN95);																		
				//IN->LHN may be needed for subsequent transformation
				if ((altFrameOut == AltimetricFrame.Ellipsoid)
					||(altFrameOut == AltimetricFrame.CHGeo98)
					)
				{																	
					// Ellipsoid is an intermediate step for CHGeo98 output, so it runs for both
					// targets.
					swissGeoidTrans.computeGeoid(ref height, east, north,
						CGeoid.HeightTransformation.LHN95toEllipsoid);
				}
				if (altFrameOut == AltimetricFrame.CHGeo98)
				{																
                    geoid98.computeGeoid(ref height, east, north,
						CGeoid98.HeightTransformation.EllipsoidtoCHGeo98);											
				}
			}/// \LN02->...
			else if (altFrameIn == AltimetricFrame.LHN95)
			{//lhn
				if (altFrameOut == AltimetricFrame.LN02)
				{
					hTrans.computeHtrans(ref height, east, north,
						CHtrans.HeightTransformation.LHN95toLN02);														//LHN -> LN2
				}
				else if((altFrameOut == AltimetricFrame.Ellipsoid)
					||(altFrameOut == AltimetricFrame.CHGeo98))	
				{
					// For CHGeo98 output this gives the ellipsoidal height that the next step
					// starts from.
					swissGeoidTrans.computeGeoid(ref height, east, north,
						CGeoid.HeightTransformation.LHN95toEllipsoid);
				}
				if (altFrameOut == AltimetricFrame.CHGeo98)
				{																
                    geoid98.computeGeoid(ref height, east, north,
						CGeoid98.HeightTransformation.EllipsoidtoCHGeo98);											
				}
			}////lhn
			else if (altFrameIn == AltimetricFrame.Ellipsoid)
			{//ellip->
				if(altFrameOut == AltimetricFrame.CHGeo98)
				{
					geoid98.computeGeoid(ref height, east, north,
						CGeoid98.HeightTransformation.EllipsoidtoCHGeo98);
				}
				else
				{
					// Any target other than CHGeo98 goes through LHN95; LHN95 output stops here,
					// LN02 continues below.
					swissGeoidTrans.computeGeoid(ref height, east, north,
						CGeoid.HeightTransformation.EllipsoidtoLHN95);
				}
				if (altFrameOut == AltimetricFrame.LN02)
				{
					hTrans.computeHtrans(ref height, east, north,
						CHtrans.HeightTransformation.LHN95toLN02);														// LHN -> LN2
				}
			}//ellip->
			else
			{//CHGeo98->
                // CHGeo98 heights are first taken back to the ellipsoid, the common intermediate
                // for all other targets.
                geoid98.computeGeoid(ref height, east, north,
					CGeoid98.HeightTransformation.CHGeo98toEllipsoid);														// CHGeo98 -> Ellipsoid
				if (altFrameOut != AltimetricFrame.Ellipsoid)
				{
					swissGeoidTrans.computeGeoid(ref height, east, north,
						CGeoid.HeightTransformation.EllipsoidtoLHN95);
					if (altFrameOut == AltimetricFrame.LN02)
					{
						hTrans.computeHtrans(ref height, east, north,
							CHtrans.HeightTransformation.LHN95toLN02);													//LHN -> LN2
					}
				}
			}///\ochgeo
			hTrans = null;
			swissGeoidTrans =null;
			geoid98 = null;
		}///\transform


		/// <summary>
		/// Give the steps of the reframe calculation
		/// </summary>
		/// <param name="plaFrameIn"></param>
		/// <param name="plaFrameOut"></param>
		/// <param name="altFrameIn"></param>
		/// <param name="altFrameOut"></param>
		/// <returns>An array which contains the used grids and transformations if refram calculation is possible. Null if not.</returns>
		public static string[] GetReframeCalculationSteps(
			PlanimetricFrame plaFrameIn, PlanimetricFrame plaFrameOut,
			AltimetricFrame altFrameIn, AltimetricFrame altFrameOut)
		{
			// The strings mirror the order of calls in ComputeReframe and TransformAltimetry; keep
			// them in step when either changes.
			List<string> calculationSteps = new List<string>();
			Boolean altiChanged = (altFrameIn != altFrameOut);
			Boolean planiChanged = (plaFrameIn != plaFrameOut);

			if (planiChanged)
			{
				// UTM input gets a map projection step before the frame change, UTM output one
				// after it (mirrored below).
				if( plaFrameIn == PlanimetricFrame.UTM31 || plaFrameIn == PlanimetricFrame.UTM32 )
				{
					calculationSteps.Add("GEOREF,ETRS89/ETRS-TM,EUREF 1992/dortavel 1993");
				}

				// Relies on enum order: every member from UTM31 on is a satellite frame form and
				// needs the GPSRef step.
				if (plaFrameIn >= PlanimetricFrame.UTM31)
				{
					calculationSteps.Add("GPSRef,CHTRF95/CH1903+,dortavel 1997");
				}

				// With LV03 input the height steps are listed before the grid shift, matching the
				// height-first order used for LV03 to LV95 conversion.
				if( plaFrameIn == PlanimetricFrame.LV03_Military || plaFrameIn == PlanimetricFrame.LV03_Civil )
				{					
					if( plaFrameIn == PlanimetricFrame.LV03_Civil )
					{
						calculationSteps.Add("ZI->MI,Y+600'000.0 / X+200'000.0");
					}
					if (altiChanged)									
					{
						calculationSteps.AddRange(GetAltimetryCalculationSteps(altFrameIn, altFrameOut));
					}
					calculationSteps.Add("Fineltra,CHENyx06,dortavel 03.2007");
				}
				else if( plaFrameOut == PlanimetricFrame.LV03_Military || plaFrameOut == PlanimetricFrame.LV03_Civil )
				{
					// With LV03 output the grid shift comes first and the height steps follow,
					// matching the LV95 to LV03 branch of ComputeReframe.
					calculationSteps.Add("Fineltra,CHENyx06,dortavel 03.2007");
					if (altiChanged)									
					{
						calculationSteps.AddRange(GetAltimetryCalculationSteps(altFrameIn, altFrameOut));
					}
					if( plaFrameOut == PlanimetricFrame.LV03_Civil )
					{
						calculationSteps.Add("MI->ZI,Y-600'000.0 / X-200'000.0");
					}
				}
				else
				{
					if (altiChanged)									
					{
						calculationSteps.AddRange(GetAltimetryCalculationSteps(altFrameIn, altFrameOut));
					}
				}

				if (plaFrameOut >= PlanimetricFrame.UTM31)
				{
					calculationSteps.Add("GPSRef,CHTRF95/CH1903+,dortavel 1997");
				}

				if( plaFrameOut == PlanimetricFrame.UTM31 || plaFrameOut == PlanimetricFrame.UTM32 )
				{
					calculationSteps.Add("GEOREF,ETRS89/ETRS-TM,EUREF 1992/dortavel 1993");
				}
			}
			else if (altiChanged)									
			{
				calculationSteps.AddRange(GetAltimetryCalculationSteps(altFrameIn, altFrameOut));
			}
			else
			{
				// Null, not an empty array, signals that input and output frames are identical and
				// nothing is to be done.
				return null;
			}

			return calculationSteps.ToArray();
		}///\


		/// <summary>
		/// Give the needed grids for transform height coordinates
		/// </summary>
		/// <param name="altFrameIn"></param>
		/// <param name="altFrameOut"></param>
		/// <returns>An array which contains the used grids and transformations.</returns>
		private static string[] GetAltimetryCalculationSteps(
			AltimetricFrame altFrameIn, AltimetricFrame altFrameOut)
		{
			List<string> altimetryCalculationSteps = new List<string>();
			if (altFrameIn == AltimetricFrame.LN02)
			{		
				altimetryCalculationSteps.Add("Htrans,HTRANS,dortavel 2005");
				if ((altFrameOut == AltimetricFrame.Ellipsoid)
					||(altFrameOut == AltimetricFrame.CHGeo98)
					)
				{																	
					altimetryCalculationSteps.Add("CHGeo,CHGeo2004,dortavel 2004");
				}

				if (altFrameOut == AltimetricFrame.CHGeo98)
				{																
					altimetryCalculationSteps.Add("CHGeo,CHGeo98,dortavel 1998");
				}
			}
			else if (altFrameIn == AltimetricFrame.LHN95)
			{
				if (altFrameOut == AltimetricFrame.LN02)
				{
					altimetryCalculationSteps.Add("Htrans,HTRANS,dortavel 2005");														//LHN -> LN2
				}
				else if((altFrameOut == AltimetricFrame.Ellipsoid)
					||(altFrameOut == AltimetricFrame.CHGeo98))	
				{
					altimetryCalculationSteps.Add("CHGeo,CHGeo2004,dortavel 2004");
				}
				if (altFrameOut == AltimetricFrame.CHGeo98)
				{																
					// Spacing differs from the other CHGeo98 entries; callers comparing or
					// splitting these strings see a different text here.
					altimetryCalculationSteps.Add("CHGeo, CHGeo98, dortavel 1998");										//LHN -> CHGeo98
				}
			}////lhn
			else if (altFrameIn == AltimetricFrame.Ellipsoid)
			{
				if (altFrameOut == AltimetricFrame.CHGeo98)
				{
					altimetryCalculationSteps.Add("CHGeo,CHGeo98,dortavel 1998");			//Ellipsoid -> CHGeo98
				}
				else
				{
					altimetryCalculationSteps.Add("CHGeo,CHGeo2004,dortavel 2004");				//Ellipsoid -> LHN95
				}
				if (altFrameOut == AltimetricFrame.LN02)
				{
					altimetryCalculationSteps.Add("Htrans,HTRANS,dortavel 2005");													// LHN95 -> LN02
				}
			}
			else
			{
				altimetryCalculationSteps.Add("CHGeo,CHGeo98,dortavel 1998");	// CHGeo98 -> Ellipsoid
				if (altFrameOut != AltimetricFrame.Ellipsoid)
				{
					altimetryCalculationSteps.Add("CHGeo,CHGeo2004,dortavel 2004");			// Ellipsoid -> LHN95
					if (altFrameOut == AltimetricFrame.LN02)
					{
						altimetryCalculationSteps.Add("Htrans,HTRANS,dortavel 2005");													//LHN -> LN2
					}
				}
			}

			return altimetryCalculationSteps.ToArray();
		}///\


        #region GPSRef-Transformation

		/// <summary>
		/// Available transformations for GPSRef computing
		/// </summary>
		public enum ProjectionChange {ETRF93GeocentricToLV95, ETRF93GeographicToLV95, LV95ToETRF93Geocentric, LV95ToETRF93Geographic };
		
		/// <summary>
		/// Calculates a transformation between the Swiss reference frame and the ETRF93 reference frame used by GPS.
		/// </summary>
		/// <param name="east_x_lon">[x m], [lon dec. deg.] or [m].</param>
		/// <param name="north_y_lat">[y m], [lat dec. deg.] or [m].</param>
		/// <param name="height_z">[h m], [h m] or [m].</param>
		/// <param name="transformation">Transformation</param>
		public void ComputeGpsref(ref double east_x_lon, ref double north_y_lat, ref double height_z, ProjectionChange transformation)
		{			
			CGPSref.ProjectionChange this_transformation;

			// Maps the public enum to the internal one so callers don't depend on CGPSref's names.
			switch (transformation)
			{			
				case ProjectionChange.ETRF93GeocentricToLV95:
					{
						this_transformation = CGPSref.ProjectionChange.ETRF93Geocentric_to_LV95;
						break;
					}
				case ProjectionChange.ETRF93GeographicToLV95:
					{
						this_transformation = CGPSref.ProjectionChange.ETRF93GeographicDeg_to_LV95;
						break;
					}	
				case ProjectionChange.LV95ToETRF93Geocentric:
					{
						this_transformation = CGPSref.ProjectionChange.LV95_to_ETRF93Geocentric;
						break;
					}
				case ProjectionChange.LV95ToETRF93Geographic:
					{
						this_transformation = CGPSref.ProjectionChange.LV95_to_ETRF93GeographicDeg;
						break;
					}
				default:
					{
						// Reached only for a value outside the declared enum members, e.g. an
						// integer cast to ProjectionChange.
						throw new System.ArgumentOutOfRangeException();
					}
			}

			CGPSref.ComputeGPSref(ref east_x_lon, ref north_y_lat, ref height_z, this_transformation);
		}
		#endregion

	}///\class
}///\namespace
