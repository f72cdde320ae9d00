/*
 * Pairs an integer Id with a string Value for a license.
 */
namespace IxvoTro.StructureTranslator.Models
{
    public class InstLicense
    {
        public int Id { get; set; }
        public string Value { get; set; }
    }
}
