/*
 * Callback contract that receives the updated EnterpriseLicenseData asynchronously after a license
 * change.
 */
using System.Threading.Tasks;
using AI.Enterprise.License;

namespace AI.Enterprise.Contracts.License
{
    public interface ILicenseNotificationsListener
    {
	    Task OnLicenseChangedAsync(EnterpriseLicenseData licenseData);
    }
}
