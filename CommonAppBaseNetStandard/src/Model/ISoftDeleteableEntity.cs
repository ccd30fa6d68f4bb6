namespace CommonAppBaseNetStandard.Model
{
    /// <summary>
    /// See https://github.com/praeclarum/sqlite-net/wiki/SpecialFeatures#Soft_Deletes on how 
    /// deletion is handeled
    /// </summary>
    public interface ISoftDeleteableEntity
    {
        /// <summary>
        /// Settable in both directions, so a hidden row can be restored.
        /// </summary>
        bool Deleted { get; set; }
    }
}
