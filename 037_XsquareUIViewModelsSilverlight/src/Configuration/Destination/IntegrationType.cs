namespace Xsquare.UI.ViewModels.Silverlight.Configuration.Destination
{
    /// <summary>
    /// Defines the different type of <see cref="IntegrationDeliveryDestinationViewModel"/>
    /// </summary>
    public enum IntegrationType
    {
        /// <summary>
        /// Inactive is zero, so an unset value reads as Inactive.
        /// </summary>
        Inactive,
        Adobe,
        FinalCutPro,
        FinalCutProX,
        Avid,
        TORBETOR_EDL,
	    Xedio
    }
}
