/*
 * Logical OR node: each operand value is tested with the base IsTrue helper, and the result is 1
 * when either passes, otherwise 0.
 */
namespace LANTAVIA.Libraries.MathParser.Logic
{
    /// <summary>&apos;or&apos; function as an expression</summary>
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
                return GetName( "||" );
            }
        }

        public override double Execute() 
        {
            // The || short-circuits, so the second operand is not executed once the first is true.
            return ( IsTrue( m_f1.Execute() ) || IsTrue( m_f2.Execute() ) ) ? 1 : 0;
        }

        public override double ExecuteV( int index )
        {
            // Indexed form with the same short-circuit, evaluated at the given index.
            return ( IsTrue( m_f1.ExecuteV( index ) ) || IsTrue( m_f2.ExecuteV( index ) ) ) ? 1 : 0;
        }

        public override CMathFunction Clone( CMathVariables variables )
        {
            return new COrFunction( m_f1.Clone( variables ), m_f2.Clone( variables ) );
        }
    }
}
