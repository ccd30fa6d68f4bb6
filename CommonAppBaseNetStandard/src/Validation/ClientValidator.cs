/*
 * Defines FluentValidation rules for a client, all built in the constructor. The name fails if the
 * injected repository finds any duplicate of the client, if it is null, if it is outside 2 to 50
 * characters, or if it contains < or >. The comment fails above 1500 characters or when it
 * contains < or >.
 */
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Localized;
using FluentValidation;
using System;
using System.Linq;


namespace CommonAppBaseNetStandard.Validation
{
    public class ClientValidator : AbstractValidator<Client>, IEntityValidator<Client>
    {
        public ClientValidator(IRepository<Client> clientsRepository)
        {
            RuleFor(client => client.Name)
                .Must((client, clientName) =>
                      {
                          // The whole client is passed, so the repository decides what counts as a
                          // duplicate, and a single match is enough to fail.
                          return ! clientsRepository.FindDuplicates(client).Any();
                      }
                )
                .WithMessage(x => Admin.Es_gibt_bereits_einen_Kunden_mit_dem_gleichen_Namen_);

            // Length(2, 50) is inclusive, so "A" fails and a 50-character name passes; names for
            // which IsNothing holds skip the bracket check.
            RuleFor(p => p.Name)
                .NotNull()
                .WithMessage(x => Admin.Bitte_geben_Sie_einen_Kundennamen_ein_)
                .Length(2, 50)
                .WithMessage(x => Admin.Der_Kundenname_muss_1_bis_50_Zeichen_lang_sein_)
                .Must(s => s.IsNothing() || (!s.Contains("<") && !s.Contains(">")))
                .WithMessage(x => Admin.Der_Kundenname_darf_keine_spitzen_Klammern_enthalten_);

            // Length(0, 1500) sets no minimum, so an empty comment passes, while 1501 characters
            // fails.
            RuleFor(p => p.Comment)
                .Length(0, 1500)
                .WithMessage(x => Admin.Der_Kommentar_muss_kleiner_als_1500_Zeichen_sein_)
                .Must(s => s.IsNothing() || (!s.Contains("<") && !s.Contains(">")))
                .WithMessage(x => Localized.Time.Der_Kommentar_darf_keine_spitzen_Klammern_enthalten);
        }
    }
}
