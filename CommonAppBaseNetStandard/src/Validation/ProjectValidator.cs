/*
 * Defines FluentValidation rules for a project in the constructor. The name must not match any
 * duplicate the injected repository finds for the project, must be non-null and 2 to 50
 * characters, and must not contain < or >. AssignedTasks must match a pattern of comma-separated
 * integers, and the comment is limited to 1500 characters without angle brackets.
 */
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Extensions;
using CommonAppBaseNetStandard.Localized;
using FluentValidation;
using System.Linq;


namespace CommonAppBaseNetStandard.Validation
{
    public class ProjectValidator : AbstractValidator<Project>, IEntityValidator<Project>
    {
        public ProjectValidator(IRepository<Project> projectsRepository)
        {
            RuleFor(project => project.Name)
                .Must((project, name) =>
                      {
                          // The whole project is passed, so the repository decides what counts as
                          // a duplicate, and any match fails the rule.
                          return ! projectsRepository.FindDuplicates(project).Any();
                      }
                )
                .WithMessage(x => Admin.Es_gibt_bereits_ein_Projekt_mit_dem_gleichen_Namen);

            RuleFor(p => p.Name)
                .NotNull()
                .WithMessage(x => Admin.Bitte_geben_Sie_einen_Projektnamen_ein_)
                .Length(2, 50)
                .WithMessage(x => Admin.Der_Projektname_muss_2_bis_50_Zeichen_lang_sein_)
                .Must(s => s.IsNothing() || (!s.Contains("<") && !s.Contains(">")))
                .WithMessage(x => Admin.Der_Projektname_darf_keine_spitzen_Klammern_enthalten_);

            // Accepts comma-separated integers that may be negative: "3,-1,12" matches, while
            // "3,", "" and "a,1" fail. Only the last item needs a digit, so ",5" passes. No custom
            // message is set for this rule.
            RuleFor(p => p.AssignedTasks).Matches(@"^(-?\d*,)*-?\d+$");

            RuleFor(p => p.Comment)
                .Length(0, 1500)
                .WithMessage(x => Admin.Der_Kommentar_muss_kleiner_als_1500_Zeichen_sein_)
                .Must(s => s.IsNothing() || (!s.Contains("<") && !s.Contains(">")))
                .WithMessage(x => Localized.Time.Der_Kommentar_darf_keine_spitzen_Klammern_enthalten);
        }
    }
}
