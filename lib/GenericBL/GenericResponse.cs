using System.Data;

namespace LORVETRO.GenericBL
{
    /// <summary>
    /// The result of a business call: its data, and whether the call succeeded.
    /// </summary>
    public class GenericResponse
    {
        public DataSet ResponseDataset { get; set; }
        public bool ResponseStatus { get; set; }
    }
}
