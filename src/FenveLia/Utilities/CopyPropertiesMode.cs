/*
 * Choices for matching properties when copying: by name, by a match attribute, or both.
 */
namespace FenveLia.Utilities
{
    public enum CopyPropertiesMode { PropertyName, PropertyMatchAttribute, PropertyNameAndMathAttribute };
}
