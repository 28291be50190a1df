/*
 * Contract for building a Location from a template file, with flags for detaching emitters and
 * groups and for encryption, plus loading and looking up templates.
 */
using Oblania.Data.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Oblania.Data.Services.Interfaces
{
    public interface ITemplateService
    {
        Task<PersistenceResult<Location>> GenerateLocationFromTemplate(string pathToTemplate, bool disassociateEmittersAndGroups, bool encryptionEnabled);
        Task LogExceptionAsync(Exception ex, string additionalMessage = "");

        Task LoadTemplates();
        Location GetTemplate(Guid template_id);
        IEnumerable<Location> Templates { get; }
    }
}
