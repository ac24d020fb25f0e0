/*
 * Holds one named value with an optional validator list, and checks the value against the
 * validators in list order, stopping at the first failure and reporting that validator's message.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;
namespace Ralmevex.Valronia.Biz.User
{
    /// <summary>
    /// 属性
    /// </summary>
    [DataContract]
    public class Property:IProperty
    {
        [DataMember]
        private string propertyName;
        [DataMember]
        private string propertyValue;
        /// <summary>
        /// The validators are not a data member, so after data contract deserialization this is
        /// null and Check reports success.
        /// </summary>
        private List<IValidator> validators;


        public Property(string propertyName, string propertyValue, List<IValidator> validators)
        {
            this.propertyName = propertyName;
            this.propertyValue = propertyValue;
            this.validators = validators;
        }



        public string PropertyName
        {
            get { return propertyName; }
        }

        public string PropertyValue
        {
            get
            {
                // A null value reads as empty and is stored as empty from the first read on.
                if (propertyValue == null)
                {
                    propertyValue = string.Empty;
                }


                return propertyValue;
            }
            set { propertyValue = value; }
        }

        public List<IValidator> GetValidators()
        {
            return validators;
        }

        /// <summary>
        /// 进行所有非重复性的验证
        /// </summary>
        /// <returns></returns>
        public CheckResult Check()
        {
            // With no validator list there is nothing to fail, so the result is a success.
            if (validators == null)
            {
                return new CheckResult();
            }
            foreach (IValidator validator in validators)
            {
                // The raw field is passed, so a value never read through PropertyValue reaches the
                // validators as null.
                if (!validator.Check(propertyValue))
                {
                    CheckResult result = new CheckResult { IsSuccess = false, ErrorMessage = validator.GetErrorMessage() };
                    return result;
                }
            }
            return new CheckResult();
        }
    }
}
