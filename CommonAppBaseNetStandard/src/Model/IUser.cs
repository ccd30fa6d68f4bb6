/*
 * User identity with a settable ID, read-only name parts and a full name.
 */
using System;

namespace CommonAppBaseNetStandard.Model
{
    public interface IUser
    {
        int ID { get; set; }

        String FullName { get; }

        String FirstName { get; }

        String LastName { get; }
    }
}
