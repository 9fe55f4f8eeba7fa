using HDFrame.Data;

namespace EVNODOR.Contracts
{
    ///<summary>
    ///Contract for UStirrupDimension
    ///</summary>
    public interface IUStirrupDimension : IDataXMLValues
    {
        /// <summary>
        /// Anzahl U-Bügel-Typ-1
        /// </summary>
        int StirrupU1_Count { get; set; }

        /// <summary>
        /// Anzahl U-Bügel-Typ-2
        /// </summary>
        int StirrupU2_Count { get; set; }

        /// <summary>
        /// Anzahl U-Bügel-Typ-3
        /// </summary>
        int StirrupU3_Count { get; set; }

        /// <summary>
        /// Abstand U-Bügel-Typ-1 Anfang Profil
        /// </summary>
        double StirrupU1_B { get; set; }

        /// <summary>
        /// Abstand U-Bügel Typ-1
        /// </summary>
        double StirrupU1_H { get; set; }

        /// <summary>
        /// Abstand U-Bügel Typ-2 Anfang Profil
        /// </summary>
        double StirrupU2_B { get; set; }

        /// <summary>
        /// Abstand U-Bügel Typ-2
        /// </summary>
        double StirrupU2_H { get; set; }

        /// <summary>
        /// Abstand U-Bügel Typ-3 Anfang Profil
        /// </summary>
        double StirrupU3_B { get; set; }

        /// <summary>
        /// Abstand U-Bügel Typ-3
        /// </summary>
        double StirrupU3_H { get; set; }

        /// <summary>
        /// Bügelstärke Typ-1
        /// </summary>
        double StirrupU1_Ds { get; set; }

        /// <summary>
        /// Bügelstärke Typ-2
        /// </summary>
        double StirrupU2_Ds { get; set; }

        /// <summary>
        /// Bügelstärke Typ-3
        /// </summary>
        double StirrupU3_Ds { get; set; }

        /// <summary>
        /// Achsabstand Typ-1
        /// </summary>
        double StirrupU1_S { get; set; }

        /// <summary>
        /// Achsabstand Typ-2
        /// </summary>
        double StirrupU2_S { get; set; }

        /// <summary>
        /// Achsabstand Typ-3
        /// </summary>
        double StirrupU3_S { get; set; }

        /// <summary>
        /// Alle Werte zurücksetzen.
        /// </summary>
        void Clear();
    }
}
