using System.Collections.Generic;
using System.ComponentModel;
using HDFrame.Data;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Catalogue data for one HSCC connector with the HSCB socket it uses; Clone gives an
    /// independent entry that can be changed.
    /// </summary>
    public interface IHSCC_Data:INotifyPropertyChanged, IDataXMLValues, IClonable<IHSCC_Data>
    {
        /// <summary>
        /// Unique ID for every HSCC entry
        /// </summary>
        int Id { get; set; }

        /// <summary>
        /// Name used for liste and results
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// bar diameter
        /// </summary>
        int Stabdurchmesser { get; set; }

        /// <summary>
        /// number of tension screws
        /// </summary>
        int AnzahlSchraubenZug { get; set; }

        /// <summary>
        /// number of screws used insted of left for searching
        /// </summary>
        string Schraube { get; set; }

        /// <summary>
        /// total number of  screws (including pressure.screws)
        /// </summary>
        string AnzahlSchraubenGesamt { get; set; }

        /// <summary>
        /// consol variant
        /// </summary>
        int KonsolenVariante { get; set; }

        /// <summary>
        /// socket width
        /// </summary>
        float KonsolBreite { get; set; }

        /// <summary>
        /// socket height
        /// </summary>
        float KonsolHoehe { get; set; }

        /// <summary>
        /// socket length
        /// </summary>
        float KonsolLaenge { get; set; }

        /// <summary>
        /// BauNachRecht ArtikelNr für EVNODOR-B part
        /// </summary>
        string BnrHSCB { get; set; }
        
        /// <summary>
        /// BauNachRecht ArtikelNr für EVNODOR-C Part
        /// </summary>
        string BnrHSCC { get; set; }

        /// <summary>
        /// BauNachRecht ArtikelNr für Lastplatte part
        /// </summary>
        string BnrPP { get; set; }

        /// <summary>
        /// maximum relative tension load
        /// </summary>
        float MaxRelZugkraft { get; set; }

        /// <summary>
        /// outter lever arm [mm]
        /// </summary>
        float AeussererHebelarm { get; set; }

        /// <summary>
        /// load plate (installed bearings) - length
        /// </summary>
        float LastplatteLaenge { get; set; }

        /// <summary>
        /// load plate (installed bearings) - width
        /// </summary>
        float LastplatteBreite { get; set; }
        
        /// <summary>
        /// is size sh applicable for rqd. stirrup
        /// </summary>
        bool BarSH { get; set; }

        /// <summary>
        /// is size s applicable for rqd. stirrup
        /// </summary>
        bool BarS { get; set; }

        /// <summary>
        /// is size sb applicable for rqd. stirrup
        /// </summary>
        bool BarSB { get; set; }

        /// <summary>
        /// is size sd applicable for rqd. stirrup
        /// </summary>
        bool BarSD { get; set; }

        /// <summary>
        /// The vertical distance of the stirrup to the socket middle [mm] (for round stirrups)
        /// </summary>
        float LochRandAbstandZugY0 { get; set; }

        /// <summary>
        /// The vertical distance of the stirrup to the socket middle [mm] (for angular stirrups)
        /// </summary>
        float LochRandAbstandZugY1 { get; set; }

        /// <summary>
        /// The vertical distance of the stirrup to the socket edge [mm] (for round stirrups)
        /// </summary>
        float LochRandAbstandDruckU { get; set; }

        /// <summary>
        /// diameter of HSCB socket
        /// </summary>
        float DurchmesserHSCBSB { get; set; }

        /// <summary>
        /// minimum column width - EVNODOR-B
        /// </summary>
        float MinStuetzenbreiteHSCBSB_All { get; set; }

        /// <summary>
        /// minimum column width - EVNODOR-C (Design 35/45)
        /// </summary>
        float MinStuetzenbreiteHSCC_C3545 { get; set; }

        /// <summary>
        /// minimum column width - EVNODOR-C (Design 70/85)
        /// </summary>
        float MinStuetzenbreiteHSCC_C7085 { get; set; }

        /// <summary>
        /// minimum column depth - EVNODOR-C (Design 20/25)
        /// </summary>
        float MinStuetzentiefeHSCC_C2025 { get; set; }

        /// <summary>
        /// minimum column depth - EVNODOR-C (Design 30/37)
        /// </summary>
        float MinStuetzentiefeHSCC_C3037 { get; set; }

        /// <summary>
        /// minimum column depth - EVNODOR-C (Design 35/45)
        /// </summary>
        float MinStuetzentiefeHSCC_C3545 { get; set; }

        /// <summary>
        /// minimum column depth - EVNODOR-C (Design 70/85)
        /// </summary>
        float MinStuetzentiefeHSCC_C7085 { get; set; }

        /// <summary>
        /// Maximum tensile force for each concrete strength class C20/25 to C70/85; the value used
        /// depends on the chosen concrete class.
        /// </summary>
        float MaxZugkraftC2025 { get; set; }
        float MaxZugkraftC2530 { get; set; }
        float MaxZugkraftC3037 { get; set; }
        float MaxZugkraftC3545 { get; set; }
        float MaxZugkraftC4050 { get; set; }
        float MaxZugkraftC4555 { get; set; }
        float MaxZugkraftC7085 { get; set; }

        /// <summary>
        /// spline based resulting stirrup distance
        /// </summary>
        float SchraubenAbstaende { get; set; }

        /// <summary>
        /// Sum of the screw spacings, kept next to the single spacing in SchraubenAbstaende.
        /// </summary>
        float SchraubenAbstaendeSumme { get; set; }

        /// <summary>
        /// inner lever arm
        /// </summary>
        float InnererHebelarm { get; set; }

        /// <summary>
        /// spalting bar[mm]
        /// </summary>
        float SpaltzugbewehrungPrimaer { get; set; }

        /// <summary>
        /// pressure bar (max. resulting load)
        /// </summary>
        float SpaltzugbewehrungSekundaerZug { get; set; }

        /// <summary>
        /// Secondary splitting reinforcement on the compression side, the counterpart to
        /// SpaltzugbewehrungSekundaerZug.
        /// </summary>
        float SpaltzugbewehrungSekundaerDruck { get; set; }

        /// <summary>
        /// Splitting reinforcement values listed against column width, tension and compression.
        /// </summary>
        List<float> SpaltzugBew_Bcol { get; set; }

        List<float> SpaltzugBew_Zug { get; set; }

        List<float> SpaltzugBew_Druck { get; set; }

        /// <summary>
        /// minimum column withi - relative
        /// </summary>
        float MinRelStuetzenbreite { get; set; }

        /// <summary>
        ///  minimum column depth - relative
        /// </summary>
        float MinRelStuetzentiefe { get; set; }

        /// <summary>
        /// Price Factor for EVNODOR-C (Conecter)
        /// </summary>
        float PriceFactorHSCC { get; set; }

        /// <summary>
        /// Price Factor for EVNODOR-B (Socket)
        /// </summary>
        float PriceFactorHSCB { get; set; }

        /// <summary>
        /// DSL
        /// </summary>
        float MinDSW2 { get; set; }

        /// <summary>
        /// DSL
        /// </summary>
        float MinDSLEdge { get; set; }

        /// <summary>
        /// DSL
        /// </summary>
        float MinDSLBetween { get; set; }

        /// <summary>
        /// Dimension height of HSCB bottom part for picture
        /// </summary>
        float Distance1 { get; set; }

        /// <summary>
        /// Distance2 to Distance12 are further dimensions for the picture of the part.
        /// </summary>
        float Distance2 { get; set; }

        float Distance3 { get; set; }

        float Distance4 { get; set; }

        float Distance5 { get; set; }

        float Distance6 { get; set; }

        float Distance7 { get; set; }

        float Distance8 { get; set; }

        float Distance9 { get; set; }

        float Distance10 { get; set; }

        float Distance11 { get; set; }
        float Distance12 { get; set; }

        /// <summary>
        /// Minimum bar length for the SH size.
        /// </summary>
        float MinBarLengthSH { get; set; }

        float SocketLength { get; set; }

        float BackThickness { get; set; }

        float TopThickness { get; set; }

        /// <summary>
        /// NoBrace is the number of braces; thickness, width and spacing of the braces follow.
        /// </summary>
        int NoBrace { get; set; }

        float BraceThickness { get; set; }

        float BraceDistance1 { get; set; }

        float BraceDistance2 { get; set; }

        float BraceWidth { get; set; }

        /// <summary>
        /// Size and position of the pressure plate.
        /// </summary>
        float PPlateWidth { get; set; }

        float PPlateHeigth { get; set; }

        float PPlateThickness { get; set; }

        float PPlateDistanceLeft { get; set; }

        float PPlateDistanceBottom { get; set; }

        string SchraubeKlasse { get; set; }

        int AnzahlDruckgurt { get; set; }
    }
}
