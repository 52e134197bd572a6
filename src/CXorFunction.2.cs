/*
 * Binary expression node in the Bitwise namespace that truncates both operand results to 32-bit
 * integers and combines them with bitwise exclusive OR, returning the integer as a double.
 */
namespace LANTAVIA.Libraries.MathParser
{
    /// <summary>Bitwise &apos;xor&apos; function as an expression</summary>
    namespace Bitwise
    {
        public class CXorFunction : CMathFunction2
        {
            public CXorFunction(CMathFunction f1, CMathFunction f2)
                : base(f1, f2)
            {
            }

            public CXorFunction(double value, CMathFunction f2)
                : base(value, f2)
            {
            }

            public CXorFunction(CMathFunction f1, double value)
                : base(f1, value)
            {
            }

            public override string Name
            {
                get
                {
                    return GetName( "^" );
                }
            }

            public override double Execute()
            {
                // Both operands are always evaluated, and 6.5 and 3.9 truncate to 6 and 3, so 6 ^
                // 3 gives 5. Negative values truncate toward zero, so -2.7 becomes -2.
                return (int) m_f1.Execute() ^ (int) m_f2.Execute();
            }

            public override double ExecuteV( int index )
            {
                // Indexed form with the same truncation, applied at each index.
                return (int) m_f1.ExecuteV( index ) ^ (int) m_f2.ExecuteV( index );
            }

            public override CMathFunction Clone( CMathVariables variables )
            {
                return new CXorFunction( m_f1.Clone( variables ), m_f2.Clone( variables ) );
            }
        }
    }
}
