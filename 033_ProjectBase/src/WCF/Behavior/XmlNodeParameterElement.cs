/*
 * Lets configuration files add XmlNodeParameterInspector as a behavior extension: BehaviorType
 * names the type, and each CreateBehavior call returns a new inspector.
 */
using System;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;

namespace ProjectBase.WCF.Behavior
{
    /// <summary>
    /// XmlNodeParameterElement
    /// </summary>
    public class XmlNodeParameterElement : BehaviorExtensionElement
    {
        public override Type BehaviorType
        {
            get { return typeof(XmlNodeParameterInspector); }
        }

        protected override object CreateBehavior()
        {
            return new XmlNodeParameterInspector();
        }
    }
}
