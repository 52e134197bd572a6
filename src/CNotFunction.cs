/*
 * Logical negation node: an operand that IsTrue accepts gives 0, and any other operand gives 1.
 * Scalar values and series elements are handled alike.
 */
namespace LANTAVIA.Libraries.MathParser.Logic
{
    /// <summary>&apos;not&apos; function as an expression</summary>
    public class CNotFunction : CMathFunction
    {
        private CMathFunction m_f;

        public CNotFunction( CMathFunction f )
        {
            m_f = f;
        }

        public override string Name
        {
            get
            {
                return "!" + m_f.Name;
            }
        }

        public override double Execute()
        {
            // NaN != anything is true, so a NaN operand also gives 0. With X = -1, !X gives 0.
            return IsTrue( m_f.Execute() ) ? 0 : 1;
        }

        public override double ExecuteV( int index )
        {
            return IsTrue( m_f.ExecuteV( index ) ) ? 0 : 1;
        }

        public override CMathFunction Clone( CMathVariables variables )
        {
            // The operand is cloned too, so the new tree reads the variables of the other
            // collection.
            return new CNotFunction( m_f.Clone( variables ) );
        }
    }
}
