/*
 * Checks a User with FluentValidation rules: a PIN not duplicated in the repository, plus required
 * title, names and email with length limits.
 */
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Helpers;
using FluentValidation;
using System.Linq;

namespace CommonAppBaseNetStandard.Validation
{
    public class UserValidator : AbstractValidator<User>, IEntityValidator<User>

    {
        public UserValidator(IRepository<User> usersRepository)
        {

            // Passes only when FindDuplicates, given the whole user, returns no entries.
            RuleFor(user => user.Pin)
                .Must((client, clientName) => !usersRepository.FindDuplicates(client).Any())
                .WithMessage(x => Localized.Admin.Es_gibt_bereits_einen_anderen_Mitarbeiter_mit_der_gleichen_PIN);

            // Length bounds are inclusive: a 1-character title fails, 50 passes.
            RuleFor(p => p.Title).NotNull().Length(2, 50);
            RuleFor(p => p.FirstName).NotNull().Length(2, 80);
            RuleFor(p => p.LastName).NotNull().Length(2, 80);
            RuleFor(p => p.Email).NotNull().EmailAddress().Length(2, 80);



        }
    }
}
