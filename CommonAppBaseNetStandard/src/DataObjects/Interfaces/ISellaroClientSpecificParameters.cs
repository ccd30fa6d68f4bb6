using CommonAppBaseNetStandard.UI;

namespace CommonAppBaseNetStandard.DataObjects.Interfaces
{
    /// <summary>
    /// parameters of an app built for one company: only that company's logins are accepted
    /// </summary>
    public interface ISellaroClientSpecificParameters : IClientSpecificParameters
    {
        /// <summary>
        /// The one company, by ID and by name, whose logins this app build accepts.
        /// </summary>
        int AppOwnerCompanyID { get; }
        string AppOwnerCompanyName { get; }
    }
}
