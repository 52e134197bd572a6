/*
 * Logical exclusive OR node: the result is 1 when exactly one operand passes the base IsTrue test
 * and 0 when both or neither do.
 */
namespace LANTAVIA.Libraries.MathParser.Logic
{
    /// <summary>&apos;xor&apos; function as an expression</summary>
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
                return GetName( "XOR" );
            }
        }

        public override double Execute()
        {
            // Unlike the logical AND and OR nodes, both operands are always executed, because the
            // != on the two bools needs both results.
            return ( IsTrue( m_f1.Execute( ) ) != IsTrue( m_f2.Execute( ) ) ) ? 1 : 0;
        }

        public override double ExecuteV( int index )
        {
            // Indexed form that applies the same test to each operand's value at the index.
            return ( IsTrue( m_f1.ExecuteV( index ) ) != IsTrue( m_f2.ExecuteV( index ) ) ) ? 1 : 0;
        }

        public override CMathFunction Clone( CMathVariables variables )
        {
            return new CXorFunction( m_f1.Clone( variables ), m_f2.Clone( variables ) );
        }
    }
}
