using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using HDFrame;
using EVNODOR.Contracts;
using HDFrame.Data;

namespace EVNODOR.Project
{
    /// <summary>
    /// Holds one size of column bracket connector. Most of its values are fixed catalog data, and
    /// only the user's choices go out as XML. It serializes through ISerializable and clones itself
    /// by serializing, which keeps the write side and the read side bound to the same set of keys.
    /// </summary>
    [Serializable()]
    public class CHSCC_Data : NotifyPropertyChanged,
        IHSCC_Data, IDataXMLValues, IClonable<IHSCC_Data>, ICloneable, ISerializable
    {
        private int myId;
        private string myName = "";
        private int myStabdurchmesser;
        private int myAnzahlSchraubenZug;
        
        private string mySchraube = "";

        
        private string myAnzahlSchraubenGesamt = "";

        
        private int myKonsolenVariante;

        
        private float myKonsolBreite;

        
        private float myKonsolHoehe;

        
        private float myKonsolLaenge;

        
        private string myBnrHSCB = "";

        
        private string myBnrHSCC = "";

        
        private string myBnrPP = "";

      
        private float myMaxRelZugkraft;
      
      
        private float myAeussererHebelarm;
      
        private float myLastplatteLaenge;
      
        private float myLastplatteBreite;

        
        private bool myBarSH = false;
        
        
        private bool myBarS = false;
        
        
        private bool myBarSB = false;
        
        
        private bool myBarSD = false;

        
        
        private float myLochRandAbstandZugY0;
        
        
        private float myLochRandAbstandZugY1;
        
       
        private float myLochRandAbstandDruckU;
              
        
        private float myDurchmesserHSCBSB;

        private float myMinStuetzenbreiteHSCBSB_All;

        private float myMinStuetzenbreiteHSCC_C3545;

        private float myMinStuetzenbreiteHSCC_C7085;

        private float myMinStuetzentiefeHSCC_C2025;

        private float myMinStuetzentiefeHSCC_C3037;

        private float myMinStuetzentiefeHSCC_C3545;

        private float myMinStuetzentiefeHSCC_C7085;

        private float myMaxZugkraftC2025;

        private float myMaxZugkraftC2530;

        private float myMaxZugkraftC3037;

        private float myMaxZugkraftC3545;

        private float myMaxZugkraftC4050;

        private float myMaxZugkraftC4555;

        private float myMaxZugkraftC7085;

        private string mySchraubeKlasse = "";

        /// <summary>
        /// These three lists start out empty. Deserialization or a setter can replace them with
        /// null or with a list that is shared with another object.
        /// </summary>
        private List<float> mySpaltzugBew_Bcol = new List<float>();

        private List<float> mySpaltzugBew_Zug = new List<float>();

        private List<float> mySpaltzugBew_Druck = new List<float>();
     
        private float mySchraubenAbstaende;

        private float mySchraubenAbstaendeSumme;

        private float myInnererHebelarm;

        private float mySpaltzugbewehrungPrimaer;

        private float mySpaltzugbewehrungSekundaerZug;

        private float mySpaltzugbewehrungSekundaerDruck;

        private float myMinRelStuetzenbreite;

        private float myMinRelStuetzentiefe;

        private float myPriceFactorHSCC;

        private float myPriceFactorHSCB;

        private float myMinDSW2;

        private float myMinDSLEdge;

        private float myMinDSLBetween;

        private float myDistance1;

        private float myDistance2;

        private float myDistance3;

        private float myDistance4;

        private float myDistance5;

        private float myDistance6;

        private float myDistance7;

        private float myDistance8;

        private float myDistance9;

        private float myDistance10;

        private float myDistance11;

        private float myDistance12;

        private float myMinBarLengthSH;

        private float mySocketLength;

        private float myBackThickness;

        private float myTopThickness;

        private int myNoBrace;

        private float myBraceThickness;

        private float myBraceDistance1;

        private float myBraceDistance2;

        private float myBraceWidth;

        private float myPPlateWidth;

        private float myPPlateHeigth;

        private float myPPlateThickness;

        private float myPPlateDistanceLeft;

        private float myPPlateDistanceBottom;

        private int myAnzahlDruckgurt;

        /// <summary>
        /// Every field keeps its default value: the strings are empty, the numbers are zero, the
        /// flags are false and the lists are empty.
        /// </summary>
        public CHSCC_Data() { }


        #region Serialization/Deserialization        

        protected CHSCC_Data(SerializationInfo info,
            StreamingContext context)
        {
            this.Id = (int)info.GetValue("Id", typeof(int));

            this.Name = info.GetString("Name");

            this.Stabdurchmesser = (int)info.GetValue("Stabdurchmesser", typeof(int));

            this.AnzahlSchraubenZug = (int)info.GetValue("AnzahlSchraubenZug", typeof(int));

            this.Schraube = info.GetString("Schraube");



            this.AnzahlSchraubenGesamt = info.GetString("AnzahlSchraubenGesamt");


            this.KonsolenVariante = (int)info.GetValue("KonsolenVariante", typeof(int));


            this.KonsolBreite = (float)info.GetValue("KonsolBreite", typeof(float));


            this.KonsolHoehe = (float)info.GetValue("KonsolHoehe", typeof(float));


            this.KonsolLaenge = (float)info.GetValue("KonsolLaenge", typeof(float));


            this.BnrHSCB = info.GetString("BnrHSCB");


            this.BnrHSCC = info.GetString("BnrHSCC");


            this.BnrPP = info.GetString("BnrPP");

           
            this.MaxRelZugkraft = (float)info.GetValue("MaxRelZugkraft", typeof(float));

           
            this.AeussererHebelarm = (float)info.GetValue("AeussererHebelarm", typeof(float));

           
            this.LastplatteLaenge = (float)info.GetValue("LastplatteLaenge", typeof(float));

           
            this.LastplatteBreite = (float)info.GetValue("LastplatteBreite", typeof(float));

           
            this.BarSH = (bool)info.GetValue("BarSH", typeof(bool));

           
            this.BarS = (bool)info.GetValue("BarS", typeof(bool));

          
            this.BarSB = (bool)info.GetValue("BarSB", typeof(bool));

           
            this.BarSD = (bool)info.GetValue("BarSD", typeof(bool));

           
            this.LochRandAbstandZugY0 = (float)info.GetValue("LochRandAbstandZugY0", typeof(float));

           
            this.LochRandAbstandZugY1 = (float)info.GetValue("LochRandAbstandZugY1", typeof(float));
            
           
            this.LochRandAbstandDruckU = (float)info.GetValue("LochRandAbstandDruckU", typeof(float));

            
            this.DurchmesserHSCBSB = (float)info.GetValue("DurchmesserHSCBSB", typeof(float));
            
        
            this.MinStuetzenbreiteHSCBSB_All = (float)info.GetValue("MinStuetzenbreiteHSCBSB_All", typeof(float));

            
            this.MinStuetzenbreiteHSCC_C3545 = (float)info.GetValue("MinStuetzenbreiteHSCC_C3545", typeof(float));

            
            this.MinStuetzenbreiteHSCC_C7085 = (float)info.GetValue("MinStuetzenbreiteHSCC_C7085", typeof(float));

          
            this.MinStuetzentiefeHSCC_C2025 = (float)info.GetValue("MinStuetzentiefeHSCC_C2025", typeof(float));

          
            this.MinStuetzentiefeHSCC_C3037 = (float)info.GetValue("MinStuetzentiefeHSCC_C3037", typeof(float));
            
           
            this.MinStuetzentiefeHSCC_C3545 = (float)info.GetValue("MinStuetzentiefeHSCC_C3545", typeof(float));
            
            
            this.MinStuetzentiefeHSCC_C7085 = (float)info.GetValue("MinStuetzentiefeHSCC_C7085", typeof(float));
            
            
            this.MaxZugkraftC2025 = (float)info.GetValue("MaxZugkraftC2025", typeof(float));
            
            
            this.MaxZugkraftC2530 = (float)info.GetValue("MaxZugkraftC2530", typeof(float));
            
            
            this.MaxZugkraftC3037 = (float)info.GetValue("MaxZugkraftC3037", typeof(float));
            
            
            this.MaxZugkraftC3545 = (float)info.GetValue("MaxZugkraftC3545", typeof(float));
            
            
            this.MaxZugkraftC4050 = (float)info.GetValue("MaxZugkraftC4050", typeof(float));
            
            
            this.MaxZugkraftC4555 = (float)info.GetValue("MaxZugkraftC4555", typeof(float));
            
            
            this.MaxZugkraftC7085 = (float)info.GetValue("MaxZugkraftC7085", typeof(float));

          
            this.SchraubenAbstaende = (float)info.GetValue("SchraubenAbstaende", typeof(float));
            
            
            this.SchraubenAbstaendeSumme = (float)info.GetValue("SchraubenAbstaendeSumme", typeof(float));

          
            this.InnererHebelarm = (float)info.GetValue("InnererHebelarm", typeof(float));

            
            this.SpaltzugbewehrungPrimaer = (float)info.GetValue("SpaltzugbewehrungPrimaer", typeof(float));

           
            this.SpaltzugbewehrungSekundaerZug = (float)info.GetValue("SpaltzugbewehrungSekundaerZug", typeof(float));

            
            this.SpaltzugbewehrungSekundaerDruck = (float)info.GetValue("SpaltzugbewehrungSekundaerDruck", typeof(float));

            
            this.MinRelStuetzenbreite = (float)info.GetValue("MinRelStuetzenbreite", typeof(float));

            
            this.MinRelStuetzentiefe = (float)info.GetValue("MinRelStuetzentiefe", typeof(float));

           
            this.PriceFactorHSCC = (float)info.GetValue("PriceFactorHSCC", typeof(float));

            
            this.PriceFactorHSCB = (float)info.GetValue("PriceFactorHSCB", typeof(float));

            
            this.MinDSW2 = (float)info.GetValue("MinDSW2", typeof(float));

            
            this.MinDSLEdge = (float)info.GetValue("MinDSLEdge", typeof(float));

            
            this.MinDSLBetween = (float)info.GetValue("MinDSLBetween", typeof(float));

            
            this.Distance1 = (float)info.GetValue("Distance1", typeof(float));

            
            this.Distance2 = (float)info.GetValue("Distance2", typeof(float));

            
            this.Distance3 = (float)info.GetValue("Distance3", typeof(float));

            
            this.Distance4 = (float)info.GetValue("Distance4", typeof(float));

            
            this.Distance5 = (float)info.GetValue("Distance5", typeof(float));

            
            this.Distance6 = (float)info.GetValue("Distance6", typeof(float));

            
            this.Distance7 = (float)info.GetValue("Distance7", typeof(float));

            
            this.Distance8 = (float)info.GetValue("Distance8", typeof(float));

            
            this.Distance9 = (float)info.GetValue("Distance9", typeof(float));

            
            this.Distance10 = (float)info.GetValue("Distance10", typeof(float));

            
            this.Distance11 = (float)info.GetValue("Distance11", typeof(float));

            
            this.Distance12 = (float)info.GetValue("Distance12", typeof(float));
            
            
            this.MinBarLengthSH = (float)info.GetValue("MinBarLengthSH", typeof(float));

            
            this.SocketLength = (float)info.GetValue("SocketLength", typeof(float));

            
            this.BackThickness = (float)info.GetValue("BackThickness", typeof(float));

            
            this.TopThickness = (float)info.GetValue("TopThickness", typeof(float));

            
            this.NoBrace = (int)info.GetValue("NoBrace", typeof(int));

            
            this.BraceThickness = (float)info.GetValue("BraceThickness", typeof(float));

            
            this.BraceDistance1 = (float)info.GetValue("BraceDistance1", typeof(float));

            
            this.BraceDistance2 = (float)info.GetValue("BraceDistance2", typeof(float));

            
            this.BraceWidth = (float)info.GetValue("BraceWidth", typeof(float));

            
            this.PPlateWidth = (float)info.GetValue("PPlateWidth", typeof(float));

            
            this.PPlateHeigth = (float)info.GetValue("PPlateHeigth", typeof(float));

            this.PPlateThickness = (float)info.GetValue("PPlateThickness", typeof(float));

            this.PPlateDistanceLeft = (float)info.GetValue("PPlateDistanceLeft", typeof(float));

            

            this.PPlateDistanceBottom = (float)info.GetValue("PPlateDistanceBottom", typeof(float));

            this.SchraubeKlasse = info.GetString("SchraubeKlasse");

            
            this.AnzahlDruckgurt = (int)info.GetValue("AnzahlDruckgurt", typeof(int));

            this.SpaltzugBew_Bcol = (List<float>)info.GetValue("SpaltzugBew_Bcol", typeof(List<float>));

            this.SpaltzugBew_Zug = (List<float>)info.GetValue("SpaltzugBew_Zug", typeof(List<float>));

            this.SpaltzugBew_Druck = (List<float>)info.GetValue("SpaltzugBew_Druck", typeof(List<float>));
        }

        #endregion

        #region IHSCC_Data Members
        public int Id
        {
            get { return this.myId; }
            set
            {
                    this.myId = value;
            }
        }

        public string Name
        {
            get { return this.myName; }
            set
            {
                    this.myName = value;
            }
        }

        public int Stabdurchmesser
        {
            get { return this.myStabdurchmesser; }
            set
            {
                    this.myStabdurchmesser = value;
            }
        }

        public int AnzahlSchraubenZug
        {
            get { return this.myAnzahlSchraubenZug; }
            set
            {
                this.myAnzahlSchraubenZug = value;
            }
        }

        public int AnzahlDruckgurt
        {
            get { return this.myAnzahlDruckgurt; }
            set
            {
                this.myAnzahlDruckgurt = value;
            }
        }

        public string Schraube
        {
            get { return this.mySchraube; }
            set
            {
                this.mySchraube = value;
            }
        }

        public string AnzahlSchraubenGesamt
        {
            get { return this.myAnzahlSchraubenGesamt; }
            set
            {
                    this.myAnzahlSchraubenGesamt = value;
            }
        }

        public int KonsolenVariante
        {
            get { return this.myKonsolenVariante; }
            set
            {
                    this.myKonsolenVariante = value;
            }
        }

        public float KonsolBreite
        {
            get { return this.myKonsolBreite; }
            set
            {
                    this.myKonsolBreite = value;
            }
        }

        public float KonsolHoehe
        {
            get { return this.myKonsolHoehe; }
            set
            {
                    this.myKonsolHoehe = value;
            }
        }

        public float KonsolLaenge
        {
            get { return this.myKonsolLaenge; }
            set
            {
                    this.myKonsolLaenge = value;
            }
        }

        public string BnrHSCB
        {
            get { return this.myBnrHSCB; }
            set
            {
                    this.myBnrHSCB = value;
            }
        }

        public string BnrHSCC
        {
            get { return this.myBnrHSCC; }
            set
            {
                    this.myBnrHSCC = value;
            }
        }

        public string BnrPP
        {
            get { return this.myBnrPP; }
            set
            {
                    this.myBnrPP = value;
            }
        }

        public float MaxRelZugkraft
        {
            get { return this.myMaxRelZugkraft; }
            set
            {
                    this.myMaxRelZugkraft = value;
            }
        }

        public float AeussererHebelarm
        {
            get { return this.myAeussererHebelarm; }
            set
            {
                    this.myAeussererHebelarm = value;
            }
        }

        public float LastplatteLaenge
        {
            get { return this.myLastplatteLaenge; }
            set
            {
                    this.myLastplatteLaenge = value;
            }
        }

        public float LastplatteBreite
        {
            get { return this.myLastplatteBreite; }
            set
            {
                    this.myLastplatteBreite = value;
            }
        }

        public bool BarSH
        {
            get
            {
                return this.myBarSH;
            }
            set
            {
                    this.myBarSH = value;
            }
        }

        public bool BarS
        {
            get
            {
                return this.myBarS;
            }
            set
            {
                    this.myBarS = value;
            }
        }

        public bool BarSB
        {
            get
            {
                return this.myBarSB;
            }
            set
            {
                    this.myBarSB = value;
            }
        }

        public bool BarSD
        {
            get
            {
                return this.myBarSD;
            }
            set
            {
                    this.myBarSD = value;
            }
        }

        public float LochRandAbstandZugY0
        {
            get { return this.myLochRandAbstandZugY0; }
            set
            {
                    this.myLochRandAbstandZugY0 = value;
            }
        }

        public float LochRandAbstandZugY1
        {
            get { return this.myLochRandAbstandZugY1; }
            set
            {
                    this.myLochRandAbstandZugY1 = value;
            }
        }

        public float LochRandAbstandDruckU
        {
            get { return this.myLochRandAbstandDruckU; }
            set
            {
                    this.myLochRandAbstandDruckU = value;
            }
        }

        public float DurchmesserHSCBSB
        {
            get { return this.myDurchmesserHSCBSB; }
            set
            {
                    this.myDurchmesserHSCBSB = value;
            }
        }

        /// <summary>
        /// Stutzenbreite
        /// </summary>
        public float MinStuetzenbreiteHSCBSB_All
        {
            get { return this.myMinStuetzenbreiteHSCBSB_All; }
            set
            {
                    this.myMinStuetzenbreiteHSCBSB_All = value;
            }
        }


        public float MinStuetzenbreiteHSCC_C3545
        {
            get { return this.myMinStuetzenbreiteHSCC_C3545; }
            set
            {
                this.myMinStuetzenbreiteHSCC_C3545 = value;
            }
        }

        public float MinStuetzenbreiteHSCC_C7085
        {
            get { return this.myMinStuetzenbreiteHSCC_C7085; }
            set
            {
                    this.myMinStuetzenbreiteHSCC_C7085 = value;
            }
        }

        public float MinStuetzentiefeHSCC_C2025
        {
            get { return this.myMinStuetzentiefeHSCC_C2025; }
            set
            {
                    this.myMinStuetzentiefeHSCC_C2025 = value;
            }
        }

        public float MinStuetzentiefeHSCC_C3037
        {
            get { return this.myMinStuetzentiefeHSCC_C3037; }
            set
            {
                    this.myMinStuetzentiefeHSCC_C3037 = value;
            }
        }

        public float MinStuetzentiefeHSCC_C3545
        {
            get { return this.myMinStuetzentiefeHSCC_C3545; }
            set
            {
                    this.myMinStuetzentiefeHSCC_C3545 = value;
            }
        }

        public float MinStuetzentiefeHSCC_C7085
        {
            get { return this.myMinStuetzentiefeHSCC_C7085; }
            set
            {
                    this.myMinStuetzentiefeHSCC_C7085 = value;
            }
        }

        public float MaxZugkraftC2025
        {
            get { return this.myMaxZugkraftC2025; }
            set
            {
                    this.myMaxZugkraftC2025 = value;
            }
        }

        public float MaxZugkraftC2530
        {
            get { return this.myMaxZugkraftC2530; }
            set
            {
                    this.myMaxZugkraftC2530 = value;
            }
        }

        public float MaxZugkraftC3037
        {
            get { return this.myMaxZugkraftC3037; }
            set
            {
                    this.myMaxZugkraftC3037 = value;
            }
        }

        public float MaxZugkraftC3545
        {
            get { return this.myMaxZugkraftC3545; }
            set
            {
                    this.myMaxZugkraftC3545 = value;
            }
        }

        public float MaxZugkraftC4050
        {
            get { return this.myMaxZugkraftC4050; }
            set
            {
                    this.myMaxZugkraftC4050 = value;
            }
        }

        public float MaxZugkraftC4555
        {
            get { return this.myMaxZugkraftC4555; }
            set
            {
                    this.myMaxZugkraftC4555 = value;
            }
        }

        public float MaxZugkraftC7085
        {
            get { return this.myMaxZugkraftC7085; }
            set
            {
                    this.myMaxZugkraftC7085 = value;
            }
        }

        public float SchraubenAbstaende
        {
            get { return this.mySchraubenAbstaende; }
            set
            {
                    this.mySchraubenAbstaende = value;
            }
        }

        public float SchraubenAbstaendeSumme
        {
            get { return this.mySchraubenAbstaendeSumme; }
            set
            {
                    this.mySchraubenAbstaendeSumme = value;
            }
        }

        public float InnererHebelarm
        {
            get { return this.myInnererHebelarm; }
            set
            {
                    this.myInnererHebelarm = value;
            }
        }

        public float SpaltzugbewehrungPrimaer
        {
            get { return this.mySpaltzugbewehrungPrimaer; }
            set
            {
                    this.mySpaltzugbewehrungPrimaer = value;
            }
        }

        public float SpaltzugbewehrungSekundaerZug
        {
            get { return this.mySpaltzugbewehrungSekundaerZug; }
            set
            {
                    this.mySpaltzugbewehrungSekundaerZug = value;
            }
        }

        public float SpaltzugbewehrungSekundaerDruck
        {
            get { return this.mySpaltzugbewehrungSekundaerDruck; }
            set
            {
                    this.mySpaltzugbewehrungSekundaerDruck = value;
            }
        }

        public float MinRelStuetzenbreite
        {
            get { return this.myMinRelStuetzenbreite; }
            set
            {
                    this.myMinRelStuetzenbreite = value;
            }
        }

        public float MinRelStuetzentiefe
        {
            get { return this.myMinRelStuetzentiefe; }
            set
            {
                    this.myMinRelStuetzentiefe = value;
            }
        }

        public float PriceFactorHSCC
        {
            get { return this.myPriceFactorHSCC; }
            set
            {
                    this.myPriceFactorHSCC = value;
            }
        }

        public float PriceFactorHSCB
        {
            get { return this.myPriceFactorHSCB; }
            set
            {
                    this.myPriceFactorHSCB = value;
            }
        }

        public float MinDSW2
        {
            get { return this.myMinDSW2; }
            set
            {
                    this.myMinDSW2 = value;
            }
        }

        public float MinDSLEdge
        {
            get { return this.myMinDSLEdge; }
            set
            {
                    this.myMinDSLEdge = value;
            }
        }

        public float MinDSLBetween
        {
            get { return this.myMinDSLBetween; }
            set
            {
                    this.myMinDSLBetween = value;
            }
        }

        public float Distance1
        {
            get { return this.myDistance1; }
            set
            {
                    this.myDistance1 = value;
            }
        }

        public float Distance2
        {
            get { return this.myDistance2; }
            set
            {
                    this.myDistance2 = value;
            }
        }

        public float Distance3
        {
            get { return this.myDistance3; }
            set
            {
                    this.myDistance3 = value;
            }
        }

        public float Distance4
        {
            get { return this.myDistance4; }
            set
            {
                    this.myDistance4 = value;
            }
        }

        public float Distance5
        {
            get { return this.myDistance5; }
            set
            {
                    this.myDistance5 = value;
            }
        }

        public float Distance6
        {
            get { return this.myDistance6; }
            set
            {
                    this.myDistance6 = value;
            }
        }

        public float Distance7
        {
            get { return this.myDistance7; }
            set
            {
                    this.myDistance7 = value;
            }
        }

        public float Distance8
        {
            get { return this.myDistance8; }
            set
            {
                    this.myDistance8 = value;
            }
        }

        public float Distance9
        {
            get { return this.myDistance9; }
            set
            {
                    this.myDistance9 = value;
            }
        }

        public float Distance10
        {
            get { return this.myDistance10; }
            set
            {
                    this.myDistance10 = value;
            }
        }

        public float Distance11
        {
            get { return this.myDistance11; }
            set
            {
                    this.myDistance11 = value;
            }
        }

        public float Distance12
        {
            get { return this.myDistance12; }
            set
            {
                    this.myDistance12 = value;
            }
        }

        public float MinBarLengthSH
        {
            get { return this.myMinBarLengthSH; }
            set
            {
                    this.myMinBarLengthSH = value;
            }
        }

        public float SocketLength
        {
            get { return this.mySocketLength; }
            set
            {
                    this.mySocketLength = value;
            }
        }

        public float BackThickness
        {
            get { return this.myBackThickness; }
            set
            {
                    this.myBackThickness = value;
            }
        }

        public float TopThickness
        {
            get { return this.myTopThickness; }
            set
            {
                    this.myTopThickness = value;
            }
        }

        public int NoBrace
        {
            get { return this.myNoBrace; }
            set
            {
                    this.myNoBrace = value;
            }
        }

        public float BraceThickness
        {
            get { return this.myBraceThickness; }
            set
            {
                    this.myBraceThickness = value;
            }
        }

        public float BraceDistance1
        {
            get { return this.myBraceDistance1; }
            set
            {
                    this.myBraceDistance1 = value;
            }
        }

        public float BraceDistance2
        {
            get { return this.myBraceDistance2; }
            set
            {
                    this.myBraceDistance2 = value;
            }
        }

        public float BraceWidth
        {
            get { return this.myBraceWidth; }
            set
            {
                    this.myBraceWidth = value;
            }
        }

        public float PPlateWidth
        {
            get { return this.myPPlateWidth; }
            set
            {
                    this.myPPlateWidth = value;
            }
        }

        public float PPlateHeigth
        {
            get { return this.myPPlateHeigth; }
            set
            {
                    this.myPPlateHeigth = value;
            }
        }

        public float PPlateThickness
        {
            get { return this.myPPlateThickness; }
            set
            {
                    this.myPPlateThickness = value;
            }
        }

        public float PPlateDistanceLeft
        {
            get { return this.myPPlateDistanceLeft; }
            set
            {
                    this.myPPlateDistanceLeft = value;
            }
        }

        public float PPlateDistanceBottom
        {
            get { return this.myPPlateDistanceBottom; }
            set
            {
                    this.myPPlateDistanceBottom = value;
            }
        }

        public string SchraubeKlasse
        {
            get { return this.mySchraubeKlasse; }
            set
            {
                this.mySchraubeKlasse = value;
            }
        }

        public List<float> SpaltzugBew_Bcol
        {
            get { return this.mySpaltzugBew_Bcol; }
            set
            {
                this.mySpaltzugBew_Bcol = value;
            }
        }

        public List<float> SpaltzugBew_Zug
        {
            get { return this.mySpaltzugBew_Zug; }
            set
            {
                this.mySpaltzugBew_Zug = value;
            }
        }

        public List<float> SpaltzugBew_Druck
        {
            get { return this.mySpaltzugBew_Druck; }
            set
            {
                this.mySpaltzugBew_Druck = value;
            }
        }

        #endregion

        /// <summary>
        /// The caller must hold SerializationFormatter permission to call this, as the attribute
        /// demands.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand,
            SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info,
            StreamingContext context)
        {
            // SetType records this object's runtime type, so a subclass is rebuilt as that
            // subclass and not as CHSCC_Data.
            info.SetType(this.GetType());

            // The key names here must match the strings read in the serialization constructor
            // exactly. Renaming a property does not change its key, but changing a key breaks any
            // data that was stored under the old name.
            info.AddValue("Id", this.Id);

            info.AddValue("Name", this.Name);

            info.AddValue("Stabdurchmesser", this.Stabdurchmesser);

            info.AddValue("AnzahlSchraubenZug", this.AnzahlSchraubenZug);


            info.AddValue("Schraube", this.Schraube);

           
            info.AddValue("AnzahlSchraubenGesamt", this.AnzahlSchraubenGesamt);

           
            info.AddValue("KonsolenVariante", this.KonsolenVariante);

           
            info.AddValue("KonsolBreite", this.KonsolBreite);

           
            info.AddValue("KonsolHoehe", this.KonsolHoehe);

           
            info.AddValue("KonsolLaenge", this.KonsolLaenge);

           
            info.AddValue("BnrHSCB", this.BnrHSCB);

            
            info.AddValue("BnrHSCC", this.BnrHSCC);
            
            
            info.AddValue("BnrPP", this.BnrPP);

            
            info.AddValue("MaxRelZugkraft", this.MaxRelZugkraft);

           
            info.AddValue("AeussererHebelarm", this.AeussererHebelarm);

           
            info.AddValue("LastplatteLaenge", this.LastplatteLaenge);

           
            info.AddValue("LastplatteBreite", this.LastplatteBreite);

           
            info.AddValue("BarSH", this.BarSH);

           
            info.AddValue("BarS", this.BarS);

           
            info.AddValue("BarSB", this.BarSB);

           
            info.AddValue("BarSD", this.BarSD);

           
            info.AddValue("LochRandAbstandZugY0", this.LochRandAbstandZugY0);

           
            info.AddValue("LochRandAbstandZugY1", this.LochRandAbstandZugY1);
            
           
            info.AddValue("LochRandAbstandDruckU", this.LochRandAbstandDruckU);

           
            info.AddValue("DurchmesserHSCBSB", this.DurchmesserHSCBSB);
            
           
            info.AddValue("MinStuetzenbreiteHSCBSB_All", this.MinStuetzenbreiteHSCBSB_All);

          
            info.AddValue("MinStuetzenbreiteHSCC_C3545", this.MinStuetzenbreiteHSCC_C3545);

          
            info.AddValue("MinStuetzenbreiteHSCC_C7085", this.MinStuetzenbreiteHSCC_C7085);

           
            info.AddValue("MinStuetzentiefeHSCC_C2025", this.MinStuetzentiefeHSCC_C2025);

            
            info.AddValue("MinStuetzentiefeHSCC_C3037", this.MinStuetzentiefeHSCC_C3037);
            
            
            info.AddValue("MinStuetzentiefeHSCC_C3545", this.MinStuetzentiefeHSCC_C3545);
                       
           
            info.AddValue("MinStuetzentiefeHSCC_C7085", this.MinStuetzentiefeHSCC_C7085);
            
            
            info.AddValue("MaxZugkraftC2025", this.MaxZugkraftC2025);
            
            
            info.AddValue("MaxZugkraftC2530", this.MaxZugkraftC2530);
            
            
            info.AddValue("MaxZugkraftC3037", this.MaxZugkraftC3037);
            
            
            info.AddValue("MaxZugkraftC3545", this.MaxZugkraftC3545);
            
            
            info.AddValue("MaxZugkraftC4050", this.MaxZugkraftC4050);
            
            
            info.AddValue("MaxZugkraftC4555", this.MaxZugkraftC4555);
            
            
            info.AddValue("MaxZugkraftC7085", this.MaxZugkraftC7085);

            
            info.AddValue("SchraubenAbstaende", this.SchraubenAbstaende);
            
            
            info.AddValue("SchraubenAbstaendeSumme", this.SchraubenAbstaendeSumme);

            
            info.AddValue("InnererHebelarm", this.InnererHebelarm);

           
            info.AddValue("SpaltzugbewehrungPrimaer", this.SpaltzugbewehrungPrimaer);

           
            info.AddValue("SpaltzugbewehrungSekundaerZug", this.SpaltzugbewehrungSekundaerZug);

            
            info.AddValue("SpaltzugbewehrungSekundaerDruck", this.SpaltzugbewehrungSekundaerDruck);

            
            info.AddValue("MinRelStuetzenbreite", this.MinRelStuetzenbreite);

            
            info.AddValue("MinRelStuetzentiefe", this.MinRelStuetzentiefe);

            
            info.AddValue("PriceFactorHSCC", this.PriceFactorHSCC);

           
            info.AddValue("PriceFactorHSCB", this.PriceFactorHSCB);

            
            info.AddValue("MinDSW2", this.MinDSW2);

            
            info.AddValue("MinDSLEdge", this.MinDSLEdge);

           
            info.AddValue("MinDSLBetween", this.MinDSLBetween);

            
            info.AddValue("Distance1", this.Distance1);

           
            info.AddValue("Distance2", this.Distance2);

          
            info.AddValue("Distance3", this.Distance3);

           
            info.AddValue("Distance4", this.Distance4);

          
            info.AddValue("Distance5", this.Distance5);

           
            info.AddValue("Distance6", this.Distance6);

          
            info.AddValue("Distance7", this.Distance7);

            
            info.AddValue("Distance8", this.Distance8);

            
            info.AddValue("Distance9", this.Distance9);

            
            info.AddValue("Distance10", this.Distance10);

            
            info.AddValue("Distance11", this.Distance11);

            
            info.AddValue("Distance12", this.Distance12);
            
            
            info.AddValue("MinBarLengthSH", this.MinBarLengthSH);
            
            
            info.AddValue("SocketLength", this.SocketLength);
            
            
            info.AddValue("BackThickness", this.BackThickness);
            
            
            info.AddValue("TopThickness", this.TopThickness);

           
            info.AddValue("NoBrace", this.NoBrace);

            
            info.AddValue("BraceThickness", this.BraceThickness);

            
            info.AddValue("BraceDistance1", this.BraceDistance1);

           
            info.AddValue("BraceDistance2", this.BraceDistance2);

            
            info.AddValue("BraceWidth", this.BraceWidth);

           
            info.AddValue("PPlateWidth", this.PPlateWidth);

            
            info.AddValue("PPlateHeigth", this.PPlateHeigth);

            info.AddValue("PPlateThickness", this.PPlateThickness);

            info.AddValue("PPlateDistanceLeft", this.PPlateDistanceLeft);

            info.AddValue("PPlateDistanceBottom", this.PPlateDistanceBottom);
 
            info.AddValue("SchraubeKlasse", this.SchraubeKlasse);

            info.AddValue("AnzahlDruckgurt", this.AnzahlDruckgurt);

            // The lists are added by reference, not as copies.
            info.AddValue("SpaltzugBew_Bcol", this.SpaltzugBew_Bcol);

            info.AddValue("SpaltzugBew_Zug", this.SpaltzugBew_Zug);

            info.AddValue("SpaltzugBew_Druck", this.SpaltzugBew_Druck);
        }

        public string GetXMLValues()
        {
            var sb = new StringBuilder();
            // Only the user's chosen options go into the XML: the Name, the four Bar flags and the
            // two MinRel values. All the other data comes from the catalog and is not stored here,
            // so it must already be set on the object before SetXMLValues runs.
            sb.Append("<HSCC_Data>");

            // Works on a local copy, so the Name on the object is left unchanged.
            var storedName = this.Name;

            // The Name is rewritten only when it contains '⬤'; a name that holds '⭘' but no '⬤' is
            // written out unchanged, with its '⭘' kept.
            if (storedName.Contains('⬤'))
            {
                // '⬤' becomes '+' and '⭘' becomes '_' so the stored name has only these plain
                // characters in place of the two symbols. SetXMLValues turns them back.
                storedName = storedName.Replace('⬤', '+');
                storedName = storedName.Replace('⭘', '_');
            }

            sb.Append(XML.ValueString("Name", storedName));
            sb.Append(XML.ValueString("BarSH", this.BarSH.ToString()));
            sb.Append(XML.ValueString("BarS", this.BarS.ToString()));
            sb.Append(XML.ValueString("BarSB", this.BarSB.ToString()));
            sb.Append(XML.ValueString("BarSD", this.BarSD.ToString()));
            // The format "0.0" keeps one decimal, so 12.34 is stored as "12.3" and the lost digits
            // do not come back on reload. ToString uses the current culture, so on some systems
            // the decimal point is written as a comma.
            sb.Append(XML.ValueString("MinRelStuetzenbreite", this.MinRelStuetzenbreite.ToString("0.0")));
            sb.Append(XML.ValueString("MinRelStuetzentiefe", this.MinRelStuetzentiefe.ToString("0.0")));

            sb.Append("</HSCC_Data>");
            return sb.ToString();
        }

        public void SetXMLValues(XmlNode xmlNode)
        {
            // A null node, or one with no HSCC_Data child, leaves every value as it was. That way
            // a file that lacks this block keeps whatever defaults the object already had.
            if (xmlNode == null) return;

            xmlNode = xmlNode.SelectSingleNode("HSCC_Data");

            if (xmlNode == null) return;

            // Values are written to the backing fields, not through the properties. The shown
            // setters only assign, so the result is the same either way.
            this.myName = XML.GetAttributes(xmlNode.SelectSingleNode("Name"), "value", "");
            // The symbols are restored when the stored name contains a '+', as every name that
            // GetXMLValues rewrote does; every '+' and every '_' in it is replaced.
            if (myName.Contains('+'))
            {
                this.myName = myName.Replace('+', '⬤');
                this.myName = myName.Replace('_', '⭘');
            }

            // A Bar element that is missing reads as false and a MinRel element that is missing
            // reads as 0, so the value on the object is overwritten either way rather than kept.
            this.myBarSH = XML.GetAttributes(xmlNode.SelectSingleNode("BarSH"), "value", false);
            this.myBarS = XML.GetAttributes(xmlNode.SelectSingleNode("BarS"), "value", false);
            this.myBarSB = XML.GetAttributes(xmlNode.SelectSingleNode("BarSB"), "value", false);
            this.myBarSD = XML.GetAttributes(xmlNode.SelectSingleNode("BarSD"), "value", false);
            this.myMinRelStuetzenbreite = XML.GetAttributes(xmlNode.SelectSingleNode("MinRelStuetzenbreite"), "value", 0f);
            this.myMinRelStuetzentiefe = XML.GetAttributes(xmlNode.SelectSingleNode("MinRelStuetzentiefe"), "value", 0f);
        }

        /// <summary>
        /// Makes the copy by writing every value into a SerializationInfo and then building a new
        /// object from it. Anything added to this class has to be added to both GetObjectData and
        /// the serialization constructor, or the copy will lose it.
        /// </summary>
        public IHSCC_Data Clone()
        {
            StreamingContext context = new StreamingContext(StreamingContextStates.Clone);
            SerializationInfo info = new SerializationInfo(typeof(CHSCC_Data), new FormatterConverter());
            this.GetObjectData(info, context);

            // Up to this point the new object shares the three List instances with this object,
            // because the SerializationInfo holds only references to them.
            CHSCC_Data ret = new CHSCC_Data(info, context);

            // Each list is rebuilt so that the copy owns its own list and changes made to one
            // object's lists do not show in the other. A null list stays null.
            ret.SpaltzugBew_Bcol = ret.SpaltzugBew_Bcol == null ? null : new List<float>(ret.SpaltzugBew_Bcol);
            ret.SpaltzugBew_Zug = ret.SpaltzugBew_Zug == null ? null : new List<float>(ret.SpaltzugBew_Zug);
            ret.SpaltzugBew_Druck = ret.SpaltzugBew_Druck == null ? null : new List<float>(ret.SpaltzugBew_Druck);

            return ret;
        }

        /// <summary>
        /// The untyped ICloneable call goes to the typed Clone, so both return the same kind of
        /// separate copy.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Clone();
        }
    }
}
