/*
 * Logical AND node: each operand's value is tested with the base IsTrue helper, and the result is
 * 1 when both pass, otherwise 0.
 */
namespace LANTAVIA.Libraries.MathParser.Logic
{
    /// <summary>&apos;and&apos; function as an expression</summary>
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
                return GetName( "&&" );
            }
        }

        public override double Execute() 
        {
            // The && short-circuits, so the second operand is not executed when the first is not
            // true.
            return ( IsTrue( m_f1.Execute() ) && IsTrue( m_f2.Execute() ) ) ? 1 : 0;
        }

        public override double ExecuteV( int index )
        {
            // Indexed form with the same short-circuit, evaluated at the given index.
            return ( IsTrue( m_f1.ExecuteV( index ) ) && IsTrue( m_f2.ExecuteV( index ) ) ) ? 1 : 0;
        }

        public override CMathFunction Clone( CMathVariables variables )
        {
            // Rebuilds the node over cloned operand subtrees, each bound to the supplied
            // variables.
            return new CAndFunction( m_f1.Clone( variables ), m_f2.Clone( variables ) );
        }
    }
}
