/*
 * Single-method contract for prompting the user to join a beta test survey.
 */
namespace CommonAppBaseNetStandard.MiscServices
{
    public interface IBetaTestSurveyService
    {
        void PromptForParticipation();
    }
}
