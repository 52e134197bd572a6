/*
 * Stands in for a parsed expression when the parser has no variables, as the tests check. Its
 * empty Name and NaN results show that nothing usable was parsed.
 */
using System;

namespace LANTAVIA.Libraries.MathParser
{
    /// <summary>What a parser without variables gives: it runs to NaN</summary>
    public class CInvalidFunction : CMathFunction
    {
        public override string Name
        {
            get
            {
                return string.Empty;
            }
        }

        public override double Execute()
        {
            return Double.NaN;
        }

        public override double ExecuteV( int index )
        {
            return Double.NaN;
        }

        public override CMathFunction Clone( CMathVariables variables )
        {
            return new CInvalidFunction();
        }
    }
}
