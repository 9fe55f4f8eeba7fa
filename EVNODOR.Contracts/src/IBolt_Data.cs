/*
 * Describes one bolt as a bindable, XML-persistable record. Identity, type, finish, strength
 * class, tensile strength, stress area and maximum forces are float or string values. The present
 * forces, limit forces, BetaP and the numeric Nachweis are doubles, and NachweisB is a boolean.
 */
using System.ComponentModel;
using HDFrame.Data;

namespace EVNODOR.Contracts
{
    public interface IBolt_Data:INotifyPropertyChanged,IDataXMLValues
    {
        int Id { get; set; }

        string Type { get; set; }

        string Finish { get; set; }

        string Festigkeitsklasse { get; set; }

        float Zugfestigkeit_fub { get; set; }

        float Alpha_v { get; set; }

        string Name { get; set; }

        float SpannungsQuerschnitt_Asp { get; set; }

        float MaxZugkraft_N { get; set; }

        float MaxQuerkraft_V { get; set; }

        double VorhQuerkraft_V { get; set; }

        double VorhZugkraft_N { get; set; }

        bool NachweisB { get; set; }

        double Nachweis { get; set; }

        double Grenzzugkraft { get; set; }

        double GrenzAbscherkraft { get; set; }

        double BetaP { get; set; }
    }
}
