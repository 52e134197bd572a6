using System;

namespace LANTAVIA.Libraries.MathParser
{
    /// <summary>Base of every node of a parsed expression</summary>
    public abstract class CMathFunction
    {
        public abstract string Name { get; }

        public abstract double Execute();

        /// <summary>Value at element index of a series.</summary>
        public abstract double ExecuteV( int index );

        /// <summary>The value as a number or a string.</summary>
        public virtual object ExecuteG()
        {
            return Execute();
        }

        /// <summary>The same tree bound to the same-named variables of another collection.</summary>
        public abstract CMathFunction Clone( CMathVariables variables );

        public static bool IsTrue( double value )
        {
            return ( value != CMathLib.FALSE );
        }
    }
}
