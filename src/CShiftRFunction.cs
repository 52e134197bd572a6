/*
 * Binary expression node that truncates the value operand and the shift count to 32-bit integers,
 * shifts the value right and returns the integer result as a double.
 */
namespace LANTAVIA.Libraries.MathParser
{
    /// <summary>Bitwise &apos;right shift&apos; function as an expression</summary>
    namespace Bitwise
    {
        public class CShiftRFunction : CMathFunction2
        {
            public CShiftRFunction(CMathFunction f1, CMathFunction f2)
                : base(f1, f2)
            {
            }

            public CShiftRFunction(double value, CMathFunction f2)
                : base(value, f2)
            {
            }

            public CShiftRFunction(CMathFunction f1, double value)
                : base(f1, value)
            {
            }

            public override string Name
            {
                get
                {
                    return GetName( ">>" );
                }
            }

            public override double Execute() 
            {
                // Right shift of an int is arithmetic and keeps the sign, so -8 >> 1 gives -4 and
                // 12 >> 2 gives 3. The count uses only its low five bits.
                return (int) m_f1.Execute() >> (int) m_f2.Execute();
            }

            public override double ExecuteV( int index )
            {
                return (int) m_f1.ExecuteV( index ) >> (int) m_f2.ExecuteV( index );
            }

            public override CMathFunction Clone( CMathVariables variables )
            {
                return new CShiftRFunction( m_f1.Clone( variables ), m_f2.Clone( variables ) );
            }
        }
    }
}
