/*
 * Lists error kinds, with NoError first so it is the enum's default zero value.
 */
namespace RFSynth
{
    internal enum ErrorTags
    {
        NoError,
        OutOfRangeError,
        NonNumericError,
        ResolutionTooFineError,
        ResolutionOffLimitError
    }
}
