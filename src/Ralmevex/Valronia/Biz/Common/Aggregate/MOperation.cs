/*
 * Defines comparisons of one value against a standard string fixed at construction; GreatThan
 * parses both sides as decimals.
 */
namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    public abstract class Operation
    {
        protected string standard;
        public abstract bool Validate(string inner);
        public Operation(string standard)
        {
            this.standard = standard;
        }
    }

    public class GreatThan : Operation
    {
        public override bool Validate(string inner)
        {
            // Parsing uses the current culture, and any failure (null, non-numeric or out-of-range
            // text) returns false. For example, "10" against "9.5" gives true.
            try
            {
                decimal innerValue = decimal.Parse(inner);
                decimal standardValue = decimal.Parse(this.standard);
                return innerValue > standardValue;
            }
            catch
            {
                return false;
            }
        }

        public GreatThan(string standard) : base(standard) { }
    }
}
