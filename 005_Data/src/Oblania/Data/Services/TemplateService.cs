/*
 * Loads Location templates from .dat files through PersistenceHelpers.Query and keeps them in
 * memory keyed by Id. LoadTemplates must run before GetTemplate can find anything.
 * GenerateLocationFromTemplate reads a template file and prepares it as a new location, logging
 * any exception and reporting it as an Error result.
 */
using Oblania.Data.Entities;
using Oblania.Data.Services.Helpers;
using Oblania.Data.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Oblania.Data.Services
{
    public class TemplateService : ITemplateService
    {
        private string m_sApplicationDataPath;
        /// <summary>
        /// Filled only by LoadTemplates, which clears it first, so it holds just the most recent
        /// load.
        /// </summary>
        private Dictionary<Guid, Location> m_dictTemplates = new Dictionary<Guid, Location>();

        public TemplateService()
        {
            m_sApplicationDataPath = "";
        }

        public IEnumerable<Location> Templates => m_dictTemplates.Values;

        public async Task<PersistenceResult<Location>> GenerateLocationFromTemplate(string pathToDatFile, bool disassociateEmittersAndGroups, bool encryptionEnabled)
        {
            var result = await PersistenceHelpers.Query<Location>(pathToDatFile, encryptionEnabled);

            // A failed query is returned unchanged, so no conversion is attempted on a missing
            // item.
            if(result.Status != PersistenceStatus.Successful)
            {
                return result;
            }

            PersistenceResult<Location> conversionResult = null;
            var location = result.Item;

            try
            {
                // Maps are populated before migrations and the template copy run on the location.
                location.PopulateMaps();

                // Run data migrations here
                DataMigrationHelper.RunNecessaryMigrations(location);

                location.CopyAsTemplate(disassociateEmittersAndGroups);
                conversionResult = new PersistenceResult<Location>(location, PersistenceStatus.Successful, PersistenceAction.CopyFromTemplate);
            }
            catch (Exception ex)
            {
                // Blocks until the log write finishes; the error result still carries the location
                // and the exception message.
                LogExceptionAsync(ex).Wait();
                conversionResult = new PersistenceResult<Location>(location, PersistenceStatus.Error, PersistenceAction.CopyFromTemplate, ex.Message);
            }

            return conversionResult;
        }

        public async Task LogExceptionAsync(Exception ex, string additionalMessage = "")
        {
            var evt = new Event();
            evt.EventType = Event.EventTypes.Exception;
            evt.EventData = PersistenceHelpers.GetExceptionDetails(ex);

            await PersistenceHelpers.WriteToLogAsync(evt, m_sApplicationDataPath).ConfigureAwait(false);
        }

        public async Task LoadTemplates()
        {
            m_dictTemplates.Clear();

            // Only the residential template is read, unencrypted; if the query fails the
            // dictionary stays empty without any error.
            var residentialTemplate = await PersistenceHelpers.Query<Location>("residential_template.dat", false);

            if (residentialTemplate.Status == PersistenceStatus.Successful)
            {
                m_dictTemplates.Add(residentialTemplate.Item.Id, residentialTemplate.Item);
            }
        }

        public Location GetTemplate(Guid id)
        {
            if(m_dictTemplates.ContainsKey(id))
                return m_dictTemplates[id];

            // An id that is not in the dictionary, including any id before LoadTemplates has run,
            // ends in this exception.
            throw new ArgumentException($"Template with id {id} has not been loaded. Make sure LoadTemplates has been run.");
        }
    }
}
