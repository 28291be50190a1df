// The service layer names a failure report IFailureInfo: it is the report base of
// Oblania.UI.Reporting (ProvisioningError), the type ProvisioningException carries.
global using IFailureInfo = ProvisioningError;
