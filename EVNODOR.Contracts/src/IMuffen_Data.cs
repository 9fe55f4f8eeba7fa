/*
 * Describes one Muffen record with an integer Id, diameter and minimum stirrup diameter, and float
 * lengths, depths, strength and force values. It supports XML values and raises changes through
 * INotifyPropertiesChanged, not the INotifyPropertyChanged used by IBolt_Data and IHSCB_Data.
 */
using HDFrame.Data;

namespace EVNODOR.Contracts
{
    public interface IMuffen_Data:INotifyPropertiesChanged,IDataXMLValues
    {
        int Id { get; set; }

        int Durchmesser { get; set; }

        int MinBuegelduchmesser { get; set; }

        float MuffenLaenge { get; set; }

        float MinX4ds { get; set; }

        float MinX12ds { get; set; }

        float MinX18ds { get; set; }

        float MuffenSchluesselweite { get; set; }
        float SchraubenEinschraubtiefe { get; set; }
        float FestigkeitsgradMuffe { get; set; }
        float NutztiefeGewindin { get; set; }
        float NutztiefeGewindeaus { get; set; }
        float ZugfestigkeitEinzelnpr { get; set; }
        float ZugfestigkeitGesamtpr { get; set; }
        float Vorhkraftpr { get; set; }

    }
}
