/*
 * Binary expression node in the Bitwise namespace that truncates both operand results to 32-bit
 * integers and combines them with bitwise OR, returning the integer as a double.
 */
namespace LANTAVIA.Libraries.MathParser
{
    /// <summary>Bitwise &apos;or&apos; function as an expression</summary>
    namespace Bitwise
    {
        public class COrFunction : CMathFunction2
        {
            public COrFunction(CMathFunction f1, CMathFunction f2)
                : base(f1, f2)
            {
            }

            public COrFunction(double value, CMathFunction f2)
                : base(value, f2)
            {
            }

            public COrFunction(CMathFunction f1, double value)
                : base(f1, value)
            {
            }

            public override string Name
            {
                get
                {
                    return GetName( "|" );
                }
            }

            public override double Execute() 
            {
                // Both operands are always evaluated, and 5.7 and 2.1 truncate to 5 and 2, so 5 |
                // 2 gives 7.
                return (int) m_f1.Execute() | (int) m_f2.Execute();
            }

            public override double ExecuteV( int index )
            {
                // Indexed form with the same truncation, applied to each operand's value at the
                // index.
                return (int) m_f1.ExecuteV( index ) | (int) m_f2.ExecuteV( index );
            }

            public override CMathFunction Clone( CMathVariables variables )
            {
                return new COrFunction( m_f1.Clone( variables ), m_f2.Clone( variables ) );
            }
        }
    }
}
