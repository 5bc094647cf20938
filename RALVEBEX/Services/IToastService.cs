/*
 * Shows a short message to the user; each platform implements it.
 */
namespace RALVEBEX.Services
{
    public interface IToastService
    {
        void ShowToast(string message);
    }
}
