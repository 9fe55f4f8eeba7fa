// Stand-in for the vendor's HDFrame framework, written from its callers.
// DSTV type codes of typified end-plate connections.
namespace HDFrame.BuildingStatics.SteelWood.DSTV
{
    public enum DstvTypCode
    {
        /// <summary>
        /// The only code the program names: its one caller draws the bending moment for the DSTV types "up to F2".
        /// Its value 3 is the position of EDSTVTyp.IH4, the last moment-resisting end-plate type (IH1..IH4) of the
        /// program's own enum, so a comparison of the two enums' numbers draws the moment for IH1..IH4.
        /// </summary>
        F2 = 3
    }
}
