/*
 * Holds a three-valued state, with Off as the default zero value.
 */
namespace WelvaNia
{
    public enum OnOffState
    {
        Off,
        On,
        Indeterminate
    }
}
