/*
 * Holds a set of values: four lengths, text choices for sleeve, material and screw class, two
 * flags, profile and screw-pattern numbers, and a type enum. Each setter raises a change
 * notification carrying the old and new value. The four lengths are measurement objects whose own
 * change events are forwarded through OnPropertyChanged, so listeners of this object also hear
 * edits made inside them. The values travel two ways: binary serialization through GetObjectData
 * and the protected constructor, and an XML fragment through GetXMLValues and SetXMLValues.
 * DstvBez is rebuilt from the type, profile and screw values each time it is read, and Equals
 * compares two records by their XML text.
 */
using System;

using System.Text;

using System.Xml;

using System.ComponentModel;

using System.Runtime.Serialization;




using EVNODOR.Contracts;

using HDFrame;

using HDFrame.Data;

using HDFrame.Measurement;



using Linear = HDFrame.Measurement.Linear;



namespace EVNODOR.Project

{
	/// <summary>
	/// Both serialization paths must use the same names. GetObjectData writes each key that the
	/// protected constructor reads back, and SetXMLValues reads each element name that GetXMLValues
	/// writes.
	/// </summary>
	[Serializable]

	public class CHUC_Data : NotifyPropertyChanged, IHUC_Data, INotifyPropertyChanged, IDataXMLValues, ISerializable 

	{

		/// <summary>
		/// The four lengths are stored as measurement objects. Assign them only through their
		/// properties so the event subscription always follows the current object.
		/// </summary>
		private IMeasurementProperty<Linear> y0;

		private IMeasurementProperty<Linear> y1;

		private IMeasurementProperty<Linear> u0;

		private IMeasurementProperty<Linear> r1;



		private bool frictioninclude;

		private string cpsleeve = "gv";

		private string material = "B500B";

		private string screwclass = "8.8";

		private bool isFPMittig = true;



		private double zugfestigkeitFP = 360;

	    private double maxAc = 200.0;
	    private bool checkMaxHoleDist = false;



		private string profilreihe = "IPE";

		private int profilheight = 500;

		private int screwM = 16;

		private int screwRow = 2;

		private int screwCol = 2;

		private int screwW = 100;



		private EDSTVTyp dstvtyp = EDSTVTyp.IH_3;

		/// <summary>
		/// Cached text of DstvBez. The getter replaces it for each listed type, and GetXMLValues
		/// writes it as it stands.
		/// </summary>
		private string dstvBez = "IH 3.1 E 50 27";



		/// <summary>
		/// Each length is created through its property setter, which subscribes to it before the
		/// millimetre values are set, so later edits of these objects reach listeners of this
		/// record.
		/// </summary>
		public CHUC_Data()

		{

            Y0 = new MeasurementProperty<Linear>("Y0");

			Y1 = new MeasurementProperty<Linear>("Y1");

			U0 = new MeasurementProperty<Linear>("U0");

			R1 = new MeasurementProperty<Linear>("R1");



			Y0[Linear.mm] = 40.0;

			Y1[Linear.mm] = 0.0;

			U0[Linear.mm] = 40.0;

			R1[Linear.mm] = 5.0;

		}



		/// <summary>
		/// Rebuilds a record from binary serialization. Values pass through the property setters,
		/// so the lengths get subscribed and change events fire while fields are set; only the
		/// label goes straight to its field. A stream missing any key, such as MaxAc or
		/// CheckMaxHoleDist, makes the SerializationInfo getters throw SerializationException.
		/// </summary>
		protected CHUC_Data(SerializationInfo info, StreamingContext context)

		{

			Y0			= (IMeasurementProperty<Linear>)info.GetValue("Y0", typeof(IMeasurementProperty<Linear>));

			Y1			= (IMeasurementProperty<Linear>)info.GetValue("Y1", typeof(IMeasurementProperty<Linear>));

			U0			= (IMeasurementProperty<Linear>)info.GetValue("U0", typeof(IMeasurementProperty<Linear>));

			R1			= (IMeasurementProperty<Linear>)info.GetValue("R1", typeof(IMeasurementProperty<Linear>));



			CPSleeve	= info.GetString("CPSleeve");

			Material	= info.GetString("Material");

			ScrewClass	= info.GetString("ScrewClass");



			IsFPMittig		= info.GetBoolean("IsFPMittig");

			FrictionInclude = info.GetBoolean("FrictionInclude");



			DstvTyp		= (EDSTVTyp)info.GetValue("DstvTyp", typeof(EDSTVTyp));

			ProfilReihe	= info.GetString("ProfilReihe");

			ProfilHeight= info.GetInt32("ProfilHeight");

			dstvBez     = info.GetString("DstvBez");

			

			ScrewRow	= info.GetInt32("ScrewRow");

			ScrewCol    = info.GetInt32("ScrewCol");

			ScrewM		= info.GetInt32("ScrewM");

			ScrewW		= info.GetInt32("ScrewW");



			ZugfestigkeitFP = info.GetDouble("ZugfestigkeitFP");
		    MaxAc = info.GetDouble("MaxAc");
		    CheckMaxHoleDist = info.GetBoolean("CheckMaxHoleDist");

		}



		#region --- Properties ---



		public IMeasurementProperty<Linear> Y0
		{

			get{ return y0; }

			set

			{

				// Compares references, so assigning the same object again does nothing, while a
				// different object with equal values is still swapped in.
				if (value == y0) return;

				var prev = y0;

				var next = value;



				// Unsubscribing before the swap stops a discarded length from still raising
				// changes on this record. The getter still returns the old object at this point.
				// Null is allowed on either side.
				if (Y0 != null) Y0.PropertyChanged -= OnPropertyChanged;

				y0 = next;

				if (Y0 != null) Y0.PropertyChanged += OnPropertyChanged;



				// Listeners receive both the old and the new object, not their millimetre values.
				firePropertyChanged<IMeasurementProperty<Linear>>("Y0", prev, next);

			}

		}



		public IMeasurementProperty<Linear> Y1

		{

			get{ return y1; }

			set

			{

				if (value == y1) return;

				var prev = y1;

				var next = value;



				// Same swap as Y0: detach from the old object, store the new one, then attach to
				// it.
				if (Y1 != null) Y1.PropertyChanged -= OnPropertyChanged;

				y1 = next;

				if (Y1 != null) Y1.PropertyChanged += OnPropertyChanged;



				firePropertyChanged<IMeasurementProperty<Linear>>("Y1", prev, next);

			}

		}



		public IMeasurementProperty<Linear> U0

		{

			get{ return u0; }

			set

			{

				if (value == u0) return;

				var prev = u0;

				var next = value;



				// Same swap as Y0, so U0's inner changes are forwarded only while it is the
				// current object.
				if (U0 != null) U0.PropertyChanged -= OnPropertyChanged;

				u0 = next;

				if (U0 != null) U0.PropertyChanged += OnPropertyChanged;



				firePropertyChanged<IMeasurementProperty<Linear>>("U0", prev, next);



			}

		}



		public IMeasurementProperty<Linear> R1

		{

			get{ return r1; }

			set

			{

				if (value == r1) return;

				var prev = r1;

				var next = value;



				// Same swap as Y0: detach from the old object, store the new one, then attach to
				// it.
				if (R1 != null) R1.PropertyChanged -= OnPropertyChanged;

				r1 = next;

				if (R1 != null) R1.PropertyChanged += OnPropertyChanged;



				firePropertyChanged<IMeasurementProperty<Linear>>("R1", prev, next);

			}

		}



		public double ZugfestigkeitFP

		{

			get{ return zugfestigkeitFP; }

			set

			{

				// Exact double comparison, so any different value, however small the difference,
				// raises a change.
				if (value == zugfestigkeitFP) return;



				double prev = zugfestigkeitFP;

				double next = value;



				zugfestigkeitFP = next;

				firePropertyChanged("ZugfestigkeitFP", prev, next);

			}

		}


	    public double MaxAc
	    {
	        get { return maxAc; }
	        set
	        {
	            if (value == maxAc)
	                return;

	            double prev = maxAc;
	            double next = value;

	            maxAc = next;
	            firePropertyChanged("MaxAc", prev, next);
	        }
	    }

	    public bool CheckMaxHoleDist
	    {
	        get{ return checkMaxHoleDist; }
	        set
	        {
	            if (value == checkMaxHoleDist)
	                return;

	            bool prev = checkMaxHoleDist;
	            bool next = value;

	            checkMaxHoleDist = next;
	            firePropertyChanged("CheckMaxHoleDist", prev, next);
	        }
	    }


		public string CPSleeve

		{

			get{ return cpsleeve; }

			set

			{

				// String inequality is ordinal, so a change of letter case alone counts as a
				// change.
				if(value != cpsleeve)

				{

					var prev = cpsleeve;

					cpsleeve = value;

					firePropertyChanged<string>("CPSleeve", prev, value);

				}

			}

		}

		

		public string Material

		{

			get{ return material; }

			set

			{

				if(value != material)

				{

					var prev = material;

					material = value;

					firePropertyChanged<string>("Material", prev,  value);

				}

			}

		}



		public string ScrewClass

		{

			get{ return screwclass; }

			set

			{

				if(value != screwclass)

				{

					var prev = screwclass;

					screwclass = value;

					firePropertyChanged<string>("ScrewClass", prev, value);

				}

			}

		}



		public bool IsFPMittig

		{

			get{ return isFPMittig; }

			set

			{

				if(value != isFPMittig)

				{

					var prev = isFPMittig;

					isFPMittig = value;

					firePropertyChanged<bool>("IsFPMittig", prev, value);

				}

			}

		}



		public bool FrictionInclude

		{

			get{ return frictioninclude; }

			set

			{

				// Reads through the getter rather than the field; both give the same value here.
				if(value != this.FrictionInclude)

				{

					var prev = frictioninclude;

					frictioninclude = value;

					firePropertyChanged<bool>("FrictionInclude", prev, value);

				}

			}

		}



		public EDSTVTyp DstvTyp

		{

			get{ return dstvtyp; }

			set

			{

				if(value != this.DstvTyp)

				{

					var prev = dstvtyp;

					dstvtyp = value;

					firePropertyChanged("DstvTyp", prev, value);

				}

			}

		}



		public string ProfilReihe

		{

			get{ return profilreihe; }

			set

			{

				if(value != this.ProfilReihe)

				{

					var prev = profilreihe;

					profilreihe = value;

					firePropertyChanged("ProfilReihe", prev, value);

				}

			}

		}



		public int ProfilHeight

		{

			get{ return profilheight; }

			set

			{

				if(value != this.ProfilHeight)

				{

					var prev = profilheight;

					profilheight = value;

					firePropertyChanged("ProfilHeight", prev, value);

				}

			}

		}

		/// <summary>
		/// Read-only and recomputed on every read. No change event is raised when the values it is
		/// built from change.
		/// </summary>
		public string DstvBez

		{

			get

			{

				// For the four IH types the label is made of three parts: the series text from its
				// third character on, the height divided by ten with integer division, and the
				// screw size. For IH_3 with "IPE", 500 and M16 it reads "IH 3.1 E 50 16". A
				// ProfilReihe shorter than two characters makes Substring throw.
				switch (dstvtyp)

				{

					case EDSTVTyp.IH_4:	dstvBez = string.Format("IH 1.1 {0} {1} {2}",	profilreihe.Substring(2),	profilheight/10,		ScrewM );  break;

					case EDSTVTyp.IH_5:	dstvBez = string.Format("IH 2.1 {0} {1} {2}",	profilreihe.Substring(2),	profilheight / 10,		ScrewM );  break;

					case EDSTVTyp.IH_3:	dstvBez = string.Format("IH 3.1 {0} {1} {2}",	profilreihe.Substring(2),	profilheight / 10,		ScrewM );  break;

					case EDSTVTyp.IH_6:	dstvBez = string.Format("IH 4.1 {0} {1} {2}",	profilreihe.Substring(2),	profilheight / 10,		ScrewM );  break;

					// IS_3 and IS_4 share one pattern: an H marks screw class "10.9", followed by
					// screw size, total screw count and width over ten. Class 8.8, M16, two rows,
					// two columns and width 100 give "IS 16 4 10"; class 10.9 gives "ISH 16 4 10".
					case EDSTVTyp.IS_3:	case EDSTVTyp.IS_4:	dstvBez = string.Format("IS{0}{1} {2} {3}",	screwclass == "10.9" ? "H ":" ", ScrewM, ScrewRow * ScrewCol, screwW/10 ); break; 

					// Columns and rows are written side by side without a space, so M16 with two
					// columns and three rows gives "IW 16 23".
					case EDSTVTyp.IS_5:	dstvBez = string.Format("IW{0}{1} {2}{3}",	screwclass == "10.9" ? "H ":" ", ScrewM, ScrewCol, ScrewRow ); break; 

				}

				// Any other type leaves the field untouched, so the last computed or loaded label
				// is returned.
				return dstvBez;

			}

		}



		public int ScrewCol

		{

			get{ return screwCol; }

			set

			{

				if(value != ScrewCol)

				{

					var prev = screwCol;

					screwCol = value;

					firePropertyChanged("ScrewCol", prev, value);

				}

			}

		}



		public int ScrewRow

		{

			get{ return screwRow; }

			set

			{

				if(value != ScrewRow)

				{

					var prev = screwRow;

					screwRow = value;

					firePropertyChanged("ScrewRow", prev, value);

				}

			}

		}



		public int ScrewM

		{

			get{ return screwM; }

			set

			{

				if(value != ScrewM)

				{

					var prev = screwM;

					screwM = value;

					firePropertyChanged("ScrewM", prev, value);

				}

			}

		}



		public int ScrewW

		{

			get{ return screwW; }

			set

			{

				if(value != ScrewW)

				{

					var prev = screwW;

					screwW = value;

					firePropertyChanged("ScrewW", prev, value);

				}

			}

		}

		#endregion // Properties



		#region --- Member FUNCTIONS ---

		/// <summary>
		/// SetType records the runtime type, so a derived class comes back as itself and needs its
		/// own constructor with this signature. DstvBez is read through the getter here, so the
		/// stored label is freshly computed.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)

		{

			info.SetType(GetType());



			info.AddValue("Y0"				, Y0);

			info.AddValue("Y1"				, Y1);

			info.AddValue("U0"				, U0);

			info.AddValue("R1"				, R1);



			info.AddValue("CPSleeve"		, CPSleeve);

			info.AddValue("Material"		, Material);

			info.AddValue("ScrewClass"		, ScrewClass);



			info.AddValue("IsFPMittig"		, IsFPMittig);

			info.AddValue("FrictionInclude"	, FrictionInclude);



			info.AddValue("DstvTyp"			, DstvTyp);

			info.AddValue("ProfilReihe"		, ProfilReihe);

			info.AddValue("ProfilHeight"	, ProfilHeight);

			info.AddValue("DstvBez"			, DstvBez);



			info.AddValue("ScrewRow"		, ScrewRow);

			info.AddValue("ScrewCol"		, ScrewCol);

			info.AddValue("ScrewM"			, ScrewM);

			info.AddValue("ScrewW"			, ScrewW);



			info.AddValue("ZugfestigkeitFP", ZugfestigkeitFP);

		    info.AddValue("MaxAc", MaxAc);
		    info.AddValue("CheckMaxHoleDist", CheckMaxHoleDist);

		}



		public string GetXMLValues()

		{

			var sb = new StringBuilder();



			sb.Append("<HUC_Data>");

			// Lengths are written in millimetres with at most two decimals, so 12.3456 becomes
			// "12.35" and 40.0 becomes "40". The current culture sets the decimal separator.
			sb.Append(XML.ValueString("Y0"				, y0[Linear.mm].ToString("0.##")));

			sb.Append(XML.ValueString("Y1"				, y1[Linear.mm].ToString("0.##")));

			sb.Append(XML.ValueString("U0"				, u0[Linear.mm].ToString("0.##")));

			sb.Append(XML.ValueString("R1"				, r1[Linear.mm].ToString("0.##")));



			sb.Append(XML.ValueString("CPSleeve"		, cpsleeve));

			sb.Append(XML.ValueString("Material"		, material));

			sb.Append(XML.ValueString("ScrewClass"		, screwclass));



			sb.Append(XML.ValueString("IsFPMittig"		, isFPMittig.ToString()));

			sb.Append(XML.ValueString("FrictionInclude"	, frictioninclude.ToString()));



			sb.Append(XML.ValueString("DstvTyp"			, dstvtyp.ToString()));

			sb.Append(XML.ValueString("ProfilReihe"		, profilreihe));

			sb.Append(XML.ValueString("ProfilHeight"	, profilheight.ToString()));

			// Writes the stored label field, not the getter, so it holds whatever was last
			// computed by reading DstvBez or loaded from XML.
			sb.Append(XML.ValueString("DstvBez"			, dstvBez));



			sb.Append(XML.ValueString("ScrewRow"		, screwRow.ToString()));

			sb.Append(XML.ValueString("ScrewCol"		, screwCol.ToString()));

			sb.Append(XML.ValueString("ScrewM"			, screwM.ToString()));

			sb.Append(XML.ValueString("ScrewW"			, screwW.ToString()));



			sb.Append(XML.ValueString("ZugfestigkeitFP"	, zugfestigkeitFP.ToString()));
		    sb.Append(XML.ValueString("MaxAc"           , maxAc.ToString()));
		    sb.Append(XML.ValueString("CheckMaxHoleDist", CheckMaxHoleDist.ToString()));


		    sb.Append("</HUC_Data>");



			return sb.ToString();

		}



		/// <summary>
		/// Expects the parent node that contains a HUC_Data element; if either is missing, nothing
		/// changes. Fields are written directly, so no property change events fire for them. The
		/// four lengths are written through their existing objects, which this record still listens
		/// to. Each element's value attribute is read, with the third argument used as fallback.
		/// </summary>
		public void SetXMLValues(XmlNode xmlNode)

		{
			if (xmlNode == null) return;

			xmlNode = xmlNode.SelectSingleNode("HUC_Data");
			if (xmlNode == null) return;



			// Writes into the length objects that either constructor creates, so these fields must
			// not be null here.
			y0[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("Y0"),	"value", 0.0);

			y1[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("Y1"),	"value", 0.0);

			u0[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("U0"),	"value", 0.0);

			r1[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("R1"),	"value", 0.0);



			cpsleeve = XML.GetAttributes(xmlNode.SelectSingleNode("CPSleeve"),	"value", "gv");

			material = XML.GetAttributes(xmlNode.SelectSingleNode("Material"),	"value", "B500B");

			screwclass = XML.GetAttributes(xmlNode.SelectSingleNode("ScrewClass"),	"value", "10.9");



			isFPMittig = XML.GetAttributes(xmlNode.SelectSingleNode("IsFPMittig"),	"value", true);

			frictioninclude = XML.GetAttributes(xmlNode.SelectSingleNode("FrictionInclude"),	"value", false);



			dstvtyp = XML.ParseEnum(xmlNode.SelectSingleNode("DstvTyp"),	"value", EDSTVTyp.IH_3);

			profilreihe = XML.GetAttributes(xmlNode.SelectSingleNode("ProfilReihe"),	"value", "IPE");

			profilheight = XML.GetAttributes(xmlNode.SelectSingleNode("ProfilHeight"),	"value", 500);

			dstvBez = XML.GetAttributes(xmlNode.SelectSingleNode("DstvBez"),"value", "");



			screwRow = XML.GetAttributes(xmlNode.SelectSingleNode("ScrewRow"),	"value", 2);

			screwCol = XML.GetAttributes(xmlNode.SelectSingleNode("ScrewCol"),	"value", 2);

			screwM = XML.GetAttributes(xmlNode.SelectSingleNode("ScrewM"),	"value", 16);

			// The fallback matches the field's starting value of 100, giving a width code of 10.
			screwW = XML.GetAttributes(xmlNode.SelectSingleNode("ScrewW"),	"value", 100);



			zugfestigkeitFP		= XML.GetAttributes(xmlNode.SelectSingleNode("ZugfestigkeitFP"),	"value", 360.0);
		    maxAc               = XML.GetAttributes(xmlNode.SelectSingleNode("MaxAc"), "value", 200.0);
		    checkMaxHoleDist    = XML.GetAttributes(xmlNode.SelectSingleNode("CheckMaxHoleDist"), "value", true);

		}



		/// <summary>
		/// Two records are equal when their XML texts match character for character. Lengths that
		/// agree after two-decimal rounding compare equal, and the stored label is compared rather
		/// than a recomputed one.
		/// </summary>
		public bool Equals(IHUC_Data obj)

		{

			return obj != null && string.Equals(GetXMLValues(), obj.GetXMLValues());

		}



		/// <summary>
		/// Re-raises a change from one of the four length objects under that object's own property
		/// name. DebuggerStepThrough keeps the debugger from stopping inside it.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)

		{

			firePropertyChanged(e.PropertyName, e);

		}

		#endregion //  Member FUNCTIONS 

	}

}
