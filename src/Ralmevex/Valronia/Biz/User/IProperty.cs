/*
 * A named string property whose value is checked against its own list of validators.
 */
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.User
{
    public interface IProperty
    {
        string PropertyName { get; }
        string PropertyValue { get; set; }
        List<IValidator> GetValidators();
        CheckResult Check();
    }
}
