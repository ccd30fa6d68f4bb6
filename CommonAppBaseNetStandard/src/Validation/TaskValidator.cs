/*
 * Checks a Task before it is saved, using FluentValidation rules set up in the constructor: the
 * description must be unique in the repository, 2 to 100 characters long and free of angle
 * brackets, and the comment is limited to 1500 characters with no angle brackets.
 */
using System.Linq;
using CommonAppBaseNetStandard.DataLayer;
using CommonAppBaseNetStandard.DataObjects;
using CommonAppBaseNetStandard.Extensions;
using FluentValidation;
using Task = CommonAppBaseNetStandard.DataObjects.Task;

namespace CommonAppBaseNetStandard.Validation
{
    public class TaskValidator : AbstractValidator<Task>, IEntityValidator<Task>
    {
        public TaskValidator(IRepository<Task> tasksRepository)
        {
            // The repository is queried on every validation run, and any duplicate it returns
            // fails the rule.
            DefaultValidatorOptions.WithMessage(RuleFor(task => task.Description).Must((task, taskName) => !tasksRepository.FindDuplicates(task).Any()),
                x => Localized.Admin.Es_existiert_bereits_eine_Taetigkeit_mit_der_gleichen_Beschreibung);

            // A one-character description such as "A" fails Length(2, 100).
            RuleFor(p => p.Description).NotNull().WithMessage(x => Localized.Admin.Bitte_geben_Sie_eine_Taetigkeitsbeschreibung_ein_).Length(2, 100)
                .WithMessage(x => Localized.Admin.Die_Taetigkeit_muss_1_bis_50_Zeichen_lang_sein_)
                .Must(s => s.IsNothing() || (!s.Contains("<") && !s.Contains(">")))
                .WithMessage(x => Localized.Admin.Die_Taetigkeitsbeschreibung_darf_keine_spitzen_klammern_enthalten_);

            // Comment has no NotNull rule, so it may be left empty.
            RuleFor(p => p.Comment).Length(0, 1500).WithMessage(x => Localized.Admin.Der_Kommentar_muss_kleiner_als_1500_Zeichen_sein_)
                .Must(s => s.IsNothing() || (!s.Contains("<") && !s.Contains(">")))
                .WithMessage(x => Localized.Time.Der_Kommentar_darf_keine_spitzen_Klammern_enthalten);
        }

    }
}
