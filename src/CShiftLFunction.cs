/*
 * Binary expression node that truncates the value operand and the shift count to 32-bit integers,
 * shifts the value left and returns the integer result as a double.
 */
namespace LANTAVIA.Libraries.MathParser
{
    /// <summary>Bitwise &apos;left shift&apos; function as an expression</summary>
    namespace Bitwise
    {
        public class CShiftLFunction : CMathFunction2
        {
            public CShiftLFunction(CMathFunction f1, CMathFunction f2)
                : base(f1, f2)
            {
            }

            public CShiftLFunction(double value, CMathFunction f2)
                : base(value, f2)
            {
            }

            public CShiftLFunction(CMathFunction f1, double value)
                : base(f1, value)
            {
            }

            public override string Name
            {
                get
                {
                    return GetName( "<<" );
                }
            }

            public override double Execute()
            {
                // C# uses only the low five bits of an int shift count, so a count of 33 shifts by
                // 1, and 3 << 2 gives 12. Bits moved past bit 31 are lost.
                return (int) m_f1.Execute() << (int) m_f2.Execute();
            }

            public override double ExecuteV( int index )
            {
                return (int) m_f1.ExecuteV( index ) << (int) m_f2.ExecuteV( index );
            }

            public override CMathFunction Clone( CMathVariables variables )
            {
                return new CShiftLFunction( m_f1.Clone( variables ), m_f2.Clone( variables ) );
            }
        }
    }
}
