/*
 * Defines the five PlaceHolderOption values; None is 0 and each following member adds one.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.VisualStudio.TestTools.UnitTesting.Logging;

namespace VelneRex.Extension
{
    public enum PlaceHolderOption
    {
        None = 0,
        MinifyFirstLetter,
        Proper,
        ToUpper,
        ToLower
    }


}
