/*
 * Describes one HSCB entry as a bindable, XML-persistable record. It holds the diameter, sleeve
 * dimensions, minimum spacings and edge distances, a type, capacity and a proof flag. It also
 * holds stirrup and longitudinal reinforcement values with point lists, minimum column sizes, foot
 * size, screw-in depths and thread data.
 */
using System.Collections.Generic;
using System.ComponentModel;
using HDFrame.Data;

namespace EVNODOR.Contracts
{
    public interface IHSCB_Data:INotifyPropertyChanged, IDataXMLValues
    {
        int Durchmesser { get; set; }

        float Muffenlaenge { get; set; }

        float MuffenSchluesselweite { get; set; }

        float MinX4ds { get; set; }

        float MinX10ds { get; set; }

        float MinRandabstand10ds { get; set; }

        float MinX15ds { get; set; }

        float MinRandabstand15ds { get; set; }

        /// <summary>
        /// EHSCBType aliases share values: HSCB_SH, HSCB_H and EVNODOR_Typ_SH all equal SH (102),
        /// while EVNODOR_B_SH is a different value, 1.
        /// </summary>
        EHSCBType Type { get; set; }

        string Material { get; set; }

        string Finish { get; set; }

        float Alpha1 { get; set; }

        /// <summary>
        /// MaxZugkraft_Frd is a double, unlike the float dimensions around it.
        /// </summary>
        double MaxZugkraft_Frd { get; set; }

        bool Nachweis { get; set; }

        float RandabstandBeton { get; set; }

        float AchsAbstand { get; set; }

        float Randabstand { get; set; }

        float Lochdurchmesser { get; set; }

        float Xb { get; set; }

        float Dsw2 { get; set; }

        float DslEdge { get; set; }

        float DslBetween { get; set; }

        float BuegelDiameter { get; set; }

        float BuegelQuerschnitt { get; set; }

        int AnzahlZuggurt { get; set; }

        int AnzahlDruckgurt { get; set; }

        float Laengsbewehrung { get; set; }

        /// <summary>
        /// ZuggurtPts holds doubles while DruckgurtPts holds ints, so values copied from the first
        /// into the second lose their fractional part.
        /// </summary>
        List<double> ZuggurtPts { get; set; }

        List<int> DruckgurtPts { get; set; }

        float BColMin { get; set; }

        float HColMin { get; set; }

        float MinBarLength { get; set; }

        float Fussbreite { get; set; }

        float Fusshoehe { get; set; }

        float MaxEinschraubtief { get; set; }

        float MinEinschraubtief { get; set; }

        float MaxFpr { get; set; }

        float EckMassMinE { get; set; }

        float NennMassS { get; set; }

        string Gewinde { get; set; }

        string FIItemNo { get; set; }

        float DiscT { get; set; }
    }
}
