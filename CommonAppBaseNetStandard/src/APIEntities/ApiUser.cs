/*
 * Carries one user in API form, with name parts, title, email and an active flag, plus the ID and
 * LastChangeTime it implements for IApiCollectionEntity.
 */
using CommonAppBaseNetStandard.Synchronization;
using System;

namespace CommonAppBaseNetStandard.APIEntities
{
    public class ApiUser : IApiCollectionEntity
    {
        #region IApiUser
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Title { get; set; }
        public string Email { get; set; }
        public bool Active { get; set; }
        #endregion

        #region IApiCollectionEntity
        public int ID { get; set; }
        public DateTime LastChangeTime { get; set; }
        #endregion
    }
}
