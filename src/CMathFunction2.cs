/*
 * Holds the two operand nodes of a binary operator. The double overloads wrap a number in a
 * CConstFunction, so a subclass can take a literal as either operand.
 */
namespace LANTAVIA.Libraries.MathParser
{
    /// <summary>Base of the nodes with two operands</summary>
    public abstract class CMathFunction2 : CMathFunction
    {
        protected CMathFunction m_f1;
        protected CMathFunction m_f2;

        protected CMathFunction2( CMathFunction f1, CMathFunction f2 )
        {
            m_f1 = f1;
            m_f2 = f2;
        }

        protected CMathFunction2( double value, CMathFunction f2 )
            : this( new CConstFunction( value ), f2 )
        {
        }

        protected CMathFunction2( CMathFunction f1, double value )
            : this( f1, new CConstFunction( value ) )
        {
        }

        protected string GetName( string op )
        {
            // The outer brackets make grouping explicit, so X > 1 AND Y prints as ((X > 1) && Y)
            // and parses back to the same tree.
            return "(" + m_f1.Name + " " + op + " " + m_f2.Name + ")";
        }
    }
}
