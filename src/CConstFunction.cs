/*
 * Wraps a fixed number or string as a leaf node of an expression tree. Name turns the value back
 * into text the parser reads again: strings get their double quotes back and numbers print in
 * invariant culture. Execute gives the number, or NaN for anything else, and Clone only copies the
 * value, since a constant reads no variable.
 */
using System;
using System.Globalization;

namespace LANTAVIA.Libraries.MathParser
{
    /// <summary>Constant, a number or a string, as an expression</summary>
    public class CConstFunction : CMathFunction
    {
        private object m_Value;

        public CConstFunction( double value )
        {
            m_Value = value;
        }

        public CConstFunction( object value )
        {
            m_Value = value;
        }

        public override string Name
        {
            get
            {
                if ( m_Value is string )
                {
                    return "\"" + m_Value + "\"";
                }

                // Invariant culture always writes '.' as the decimal point, so 2.5 stays "2.5"
                // whatever the current culture.
                return Convert.ToString( m_Value, CultureInfo.InvariantCulture );
            }
        }

        /// <summary>A string constant runs to NaN.</summary>
        public override double Execute()
        {
            // Only a boxed double counts as a number, so an int passed to the object constructor
            // also runs to NaN.
            return ( m_Value is double ) ? (double) m_Value : Double.NaN;
        }

        public override double ExecuteV( int index )
        {
            return Execute();
        }

        public override object ExecuteG()
        {
            return m_Value;
        }

        public override CMathFunction Clone( CMathVariables variables )
        {
            return new CConstFunction( m_Value );
        }
    }
}
