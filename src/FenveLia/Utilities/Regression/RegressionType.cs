/*
 * Selects one of three regression curve forms: linear, logarithmic or power.
 */
namespace FenveLia.Utilities.Regression
{
    public enum RegressionType { Linear, Logarithmic, Power };
}
