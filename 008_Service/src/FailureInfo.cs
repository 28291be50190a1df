// A failure report (IFailureInfo) is the report base of
// Oblania.UI.Reporting (ProvisioningError), the type ProvisioningException carries.
global using IFailureInfo = ProvisioningError;
