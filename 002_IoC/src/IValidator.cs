/*
 * Validator contract that fetches a requested count of names and checks device profiles.
 */
using System.Threading.Tasks;
public interface IValidator {
    Task<string[]> GetNamesAsync(int count);

    Task<bool> ValidateAsync(IDeviceProfile profile);
}
