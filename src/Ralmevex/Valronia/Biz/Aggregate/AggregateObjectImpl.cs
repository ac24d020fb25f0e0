/*
 * Runs one aggregation for a single XML file id by passing data and conditions to an outputer.
 * InitOutputFormater must run first: it turns a format name into a class name, creates that
 * formatter by reflection, and wraps it in an OutputerImpl bound to the file id. Each Execute
 * variant then checks that the outputer exists and forwards to OutputData or OutputLargeData. The
 * variants use either the condition stored through SetAggregateCondition or one passed in by the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    public class AggregateObjectImpl : IAggregateObject
    {
        private string xmlFileId;
        private IAggregateCondition condition;
        /// <summary>
        /// Stays null until InitOutputFormater succeeds; every Execute variant calls
        /// CheckOutputForomat first and throws FatalError while it is null.
        /// </summary>
        private IOutputer outputFormat = null;

        public AggregateObjectImpl(string xmlid)
        {
            xmlFileId = xmlid;
        }

        public void SetAggregateCondition(IAggregateCondition icondition)
        {
            condition = icondition;
        }

        public String Execute()
        {
            CheckOutputForomat();
            return outputFormat.OutputData(condition);
        }
        public String ExecuteEx()
        {
            CheckOutputForomat();
            return outputFormat.OutputLargeData(condition);
        }

        public String ExecuteInputData()
        {
            CheckOutputForomat();
            // Passes a fresh, empty list of row dictionaries to OutputLargeData together with the
            // stored condition.
            return outputFormat.OutputLargeData(condition, new List<Dictionary<string, String>>());
        }

        public String Execute(IAggregateCondition icondition)
        {
            CheckOutputForomat();
            return outputFormat.OutputData(icondition);
        }

        public String Execute(DataTable datatable, String sessionId)
        {
            // Uses the stored condition, which is still null if SetAggregateCondition was never
            // called; it is passed on unchanged.
            return Execute(datatable, isAjax: false, sessionId: sessionId, conditon: condition);
        }

        public String AjaxExecute(DataTable datatable, String sessionId)
        {
            return this.Execute(datatable, isAjax: true, sessionId: sessionId, conditon: condition);
        }

        private String Execute(DataTable datatable, bool isAjax, String sessionId, IAggregateCondition conditon)
        {
            CheckOutputForomat();
            return outputFormat.OutputData(datatable, isAjax, sessionId, conditon);
        }

        public String Execute(DataTable datatable, List<ColumnView> viewList, String sessionId)
        {
            CheckOutputForomat();
            return outputFormat.OutputData(datatable, viewList, sessionId, condition);
        }

        public String Execue(List<DataTable> dataTables, List<ColumnView> viewList, String sessionId)
        {
            CheckOutputForomat();
            return outputFormat.OutputData(dataTables, viewList, sessionId, condition);
        }

        public void InitOutputFormater(string formatClassName)
        {
            OutputerType type = new OutputerType();
            String formatClass = type.GetReturnType(formatClassName);

            if (String.IsNullOrEmpty(xmlFileId))
            {
                throw new GaiaException("The xmlFileId is null", GaiaError.FatalError);
            }
            if (String.IsNullOrEmpty(formatClass))
            {
                throw new GaiaException("The formatClass is null", GaiaError.FatalError);
            }

            // Type.GetType returns null when the name cannot be resolved, for example when the
            // name is not assembly-qualified and the type lies outside the calling assembly and
            // mscorlib.
            Type instanceType = System.Type.GetType(formatClass);
            if (instanceType == null)
            {
                throw new GaiaException("type is null", GaiaError.ParameterIsNull);
            }
            //form is IFormater
            object form = Activator.CreateInstance(instanceType);

            IOutputer output = new OutputerImpl(xmlFileId);
            output.SetFormat((IFormater)form);
            // Assigned last, so if any step above throws, the outputer configured earlier stays in
            // place.
            outputFormat = output;
        }
        
        private void CheckOutputForomat()
        {
            if (outputFormat == null)
                throw new GaiaException("IOutputFormater is null", GaiaError.FatalError);
        }

    }
}
