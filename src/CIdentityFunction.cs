/*
 * Leaf node that reads its CMathVariable each time it runs, so a value set after parsing is seen.
 * ExecuteV reads one element of a double[] series, and any other value gives the same result as
 * Execute. Clone binds to the same-named variable of another collection.
 */
using System;
using System.Globalization;

namespace LANTAVIA.Libraries.MathParser
{
    /// <summary>Variable as an expression; its value is read when the node runs</summary>
    public class CIdentityFunction : CMathFunction
    {
        private CMathVariable m_Variable;

        public CIdentityFunction( CMathVariable variable )
        {
            m_Variable = variable;
        }

        public override string Name
        {
            get
            {
                return m_Variable.Name;
            }
        }

        /// <summary>NaN while the variable is unbound or holds a string or a series.</summary>
        public override double Execute()
        {
            object value = m_Variable.Value;

            // A double[] is not IConvertible and null fails the test too, so a series and an
            // unbound variable both give NaN here.
            if ( value is string || !( value is IConvertible ) )
            {
                return Double.NaN;
            }

            return Convert.ToDouble( value, CultureInfo.InvariantCulture );
        }

        public override double ExecuteV( int index )
        {
            double[] series = m_Variable.Value as double[];
            // An index past the end of the series throws IndexOutOfRangeException; the Evaluate
            // example stops at the shortest series.
            return ( series != null ) ? series[index] : Execute();
        }

        public override object ExecuteG()
        {
            return ( m_Variable.Value is string ) ? m_Variable.Value : Execute();
        }

        public override CMathFunction Clone( CMathVariables variables )
        {
            // CreateVariable returns an existing variable of that name, so every node of one name
            // in the clone shares one variable.
            return new CIdentityFunction( variables.CreateVariable( m_Variable.Name ) );
        }
    }
}
