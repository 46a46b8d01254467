/*
 * Two success-or-failure outcome types, one for validation and one for reading.
 */
namespace FenveLia.Utilities.XMLUtils
{
    public enum ValidationResult { Success, Failed };
    public enum ReadResult { Success, Failed };
}
