/*
 * Binary expression node in the Bitwise namespace that evaluates both operand subtrees, truncates
 * each result to a 32-bit integer and combines them with bitwise AND, returning the integer result
 * as a double.
 */
namespace LANTAVIA.Libraries.MathParser
{
    /// <summary>Bitwise &apos;and&apos; function as an expression</summary>
    namespace Bitwise
    {
        public class CAndFunction : CMathFunction2
        {
            public CAndFunction(CMathFunction f1, CMathFunction f2)
                : base(f1, f2)
            {
            }

            public CAndFunction(double value, CMathFunction f2)
                : base(value, f2)
            {
            }

            public CAndFunction(CMathFunction f1, double value)
                : base(f1, value)
            {
            }

            public override string Name
            {
                get
                {
                    return GetName( "&" );
                }
            }

            public override double Execute() 
            {
                // Both operands are always evaluated, and each cast truncates toward zero, so 6.9
                // and 3.2 become 6 and 3, and 6 & 3 gives 2.
                return (int) m_f1.Execute() & (int) m_f2.Execute();
            }

            public override double ExecuteV( int index )
            {
                // Indexed form with the same truncation, applied to each operand's value at the
                // given index.
                return (int) m_f1.ExecuteV( index ) & (int) m_f2.ExecuteV( index );
            }

            public override CMathFunction Clone( CMathVariables variables )
            {
                return new CAndFunction( m_f1.Clone( variables ), m_f2.Clone( variables ) );
            }
        }
    }
}
