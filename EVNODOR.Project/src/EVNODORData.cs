using HDFrame.Data;

namespace EVNODOR.Project
{
    /// <summary>
    /// Uses the EVNODOR extension as the default file extension.
    /// </summary>
    sealed class EVNODORData : StructureData
    {
        internal EVNODORData()
            : base(typeof(EVNODORData).Assembly, "")
        {
            this.DefaultFileExtension = "EVNODOR";
        }
    }
}
