/*
 * Holds two integer delay constants, both set to 5.
 */
namespace cleaner.Constants
{
    public static class CommonVariables
    {
        public const int FileCleanDefaultDelayMS = 5;
        public const int FileCleanDelayMS = 5;
    }
}
