/*
 * Presents a RightDetail, whose operation and scope are stored as strings, through the EOperation
 * and EObjectScope enums. The private setters keep both views in step: each write to Operation,
 * OperationString or ObjectScope also writes the matching string on the wrapped detail. Operation
 * text that does not parse as an EOperation is kept as text under EOperation.UseOperationString.
 */
using Authentication.Data.DomainObjects;
using System;

namespace UserManagement.Logic
{
    public class RightDetailLogic
    {
        private RightDetail _rightDetail;
        private EOperation _operation;
        private string _operationString;
        private EObjectScope? _objectScope;

        /// <summary>
        /// Builds a new detail; operationString is used only with UseOperationString, since for
        /// other operations the Operation setter already stores the enum name as the string.
        /// </summary>
        public RightDetailLogic(EOperation operation, EObjectScope? scope = null, string operationString = null)
            : this(EntityFactory.Create<RightDetail>())
        {
            this.Operation = operation;
            this.ObjectScope = scope;
            if(operation == EOperation.UseOperationString)
            {
                this.OperationString = operationString;
            }
        }

        internal RightDetailLogic(RightDetail detail)
        {
            this._rightDetail = detail;
            if(detail.Operation != null)
            {
                EOperation eop;
                // TryParse is case-sensitive here and also accepts numeric text; any text it
                // rejects is kept as a custom operation string.
                if (Enum.TryParse<EOperation>(detail.Operation, out eop))
                {
                    this.Operation = (EOperation)Enum.Parse(typeof(EOperation), detail.Operation);
                }
                else
                {
                    this.Operation = EOperation.UseOperationString;
                }
                // For a parsed operation the setter above has already rewritten detail.Operation
                // to the enum name, so this stores that name; for custom text it stores the text
                // unchanged.
                this.OperationString = detail.Operation;
            }

            if(detail.ObjectScope != null)
            {
                // Enum.Parse throws ArgumentException when the stored scope is neither an
                // EObjectScope name nor a number.
                this.ObjectScope = (EObjectScope)Enum.Parse(typeof(EObjectScope), detail.ObjectScope);
            }
        }

        public EOperation Operation 
        {
            get 
            {
                return this._operation;
            }
            private set 
            {
                this._operation = value;
                if (value != EOperation.UseOperationString)
                {
                    this.OperationString = value.ToString();
                }
            }
        }
        public string OperationString 
        {
            get 
            {
                return this._operationString;
            }
            private set
            {
                this._operationString = value;
                this._rightDetail.Operation = value;
            }
        }
        public EObjectScope? ObjectScope 
        {
            get
            {
                return this._objectScope;
            }
            private set
            {
                // Null clears the scope on both sides; otherwise the detail stores the enum name.
                if (value == null)
                {
                    this._objectScope = null;
                    this._rightDetail.ObjectScope = null;
                }
                else
                {
                    this._objectScope = value;
                    this._rightDetail.ObjectScope = value.ToString();
                }
            }
        }

        /// <summary>
        /// RightLogic copies this entity into its Right's RightDetails when a new right is built
        /// and again on each Save.
        /// </summary>
        internal RightDetail Detail
        {
            get { return this._rightDetail; }
        }
    }
}
