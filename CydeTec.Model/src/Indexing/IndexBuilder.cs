/*
 * Static factory methods that assemble Index and IndexTemplate objects at different levels of
 * completeness. They cover a bare id and name, a job-execution index built from id-only stubs and
 * a start location, and an index wrapping one scheduled task. They also cover a full index from
 * already-built parts and templates mapped by AutoMapper from a DTO or a database row. Arguments
 * pass Guard checks before construction, and null collections become empty lists so consumers can
 * enumerate them without null checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core;
using CydeTec.Core.StringUtils;
using CydeTec.Model.CredentialManagement;
using CydeTec.Model.Indexing.Dto;
using CydeTec.Model.Scheduling;
using CydeTec.Model.Security;
using CydeTec.Model.Topology;
using AutoMapper;

namespace CydeTec.Model.Indexing
{
    /// <summary>
    /// Utility to build an index from difference sources.
    /// </summary>
    public static class IndexBuilder
    {
        /// <summary>
        /// Only Id and Name are set; every other property keeps its default value.
        /// </summary>
        public static Index BuildIndex(int id, string name)
        {
            Guard.ArgumentNotGreaterThanZero(id, nameof(id));
            Guard.ArgumentNullOrEmpty(name, nameof(name));

            return new Index
            {
                Id = id,
                Name = name
            };
        }

        /// <summary>
        /// Build an index that has just enough information for job execution i.e. into an export/import job.
        /// </summary>
        public static Index BuildIndex(int id, string name, int templateId, int resourceId,
            int? credentialId = null, IEnumerable<string> ignoredLocations = null,
            IEnumerable<SecurityPrincipal> principals = null)
        {
            Guard.ArgumentNullOrEmpty(name, nameof(name));
            Guard.ArgumentNotGreaterThanZero(resourceId, nameof(resourceId));
            Guard.ArgumentNotGreaterThanZero(templateId, nameof(templateId));

            // The template and credential hold only their ids, and the start location is built
            // from the resource id alone; their other details stay unset.
            var template = BuildIndexTemplate(templateId);

            var credential = BuildCredential(credentialId);
            var startLocation = LocationBuilder.BuildLocation(resourceId, null, null);

            // DateModified is stamped with the current UTC time on every build; ignored locations
            // are filtered by BuildIgnoredLocations, and a null list becomes empty.
            return new Index
            {
                Id = id,
                Name = name,
                Template = template,
                StartLocation = startLocation,
                Credential = credential,
                DateModified = DateTime.UtcNow,
                IgnoredLocations = ignoredLocations != null ? BuildIgnoredLocations(ignoredLocations) : new List<string>(),
                AllowedPrincipals = principals ?? new List<SecurityPrincipal>()
            };
        }

        /// <summary>
        /// Drops null, empty and whitespace entries, then keeps only the first of any entries the
        /// CaseInsensitiveStringComparer treats as equal, in input order: ["X", " ", "X", "Y"]
        /// gives ["X", "Y"].
        /// </summary>
        private static IEnumerable<string> BuildIgnoredLocations(
            IEnumerable<string> ignoredLocations)
        {
            var ignList = new List<string>();
            foreach (var loc in ignoredLocations.Where(il => !string.IsNullOrWhiteSpace(il)))
            {
                if (!ignList.Contains(loc, new CaseInsensitiveStringComparer()))
                {
                    ignList.Add(loc);
                }
            }

            return ignList;
        }

        /// <summary>
        /// Return an index that can be used to retrieve scheduled task data.
        /// </summary>
        public static Index BuildIndexFromTask(TaskData taskData)
        {
            // The returned index has this task as its only ScheduledTasks entry; id, name and
            // every other field keep their defaults.
            Guard.ArgumentNull(taskData, nameof(taskData));

            return new Index
            {
                ScheduledTasks = new List<TaskData> { taskData }
            };
        }


        /// <summary>
        /// Build an index from everything but jobs(for retrieving a complete index) - used by services to create an index.
        /// </summary>
        public static Index BuildIndex(int id, string name,
            IndexTemplate template,
            Location location,
            Credential credential = null, int? credentialLocationId = null,
            IEnumerable<string> ignoredLocations = null,
            IEnumerable<TaskData> tasks = null, DateTime? dateModified = null,
            DateTime? lastExportDate = null,
            IEnumerable<SecurityPrincipal> principals = null,
            int lastExportMinorVersion = 0,
            int lastExportMajorVersion = 0)
        {
            Guard.ArgumentNotGreaterThanZero(id, nameof(id));
            Guard.ArgumentNullOrEmpty(name, nameof(name));
            Guard.ArgumentNull(template, nameof(template));
            Guard.ArgumentNull(location, nameof(location));

            // Unlike the job-execution overload, ignored locations are stored exactly as given,
            // with no blank removal or deduplication. DateModified is the supplied value, possibly
            // null, rather than the current time.
            return new Index
            {
                Id = id,
                Name = name,
                Template = template,
                StartLocation = location,
                Credential = credential,
                CredentialLocationId = credentialLocationId,
                DateModified = dateModified,
                LastExportDate = lastExportDate,
                ScheduledTasks = tasks ?? new List<TaskData>(),
                IgnoredLocations = ignoredLocations ?? new List<string>(),
                AllowedPrincipals = principals ?? new List<SecurityPrincipal>(),
                LastExportMinorVersion = lastExportMinorVersion,
                LastExportMajorVersion = lastExportMajorVersion
            };
        }

        private static IndexTemplate BuildIndexTemplate(int id)
        {
            Guard.ArgumentNotGreaterThanZero(id, nameof(id));

            return new IndexTemplate
            {
                Id = id
            };
        }
        /// <summary>
        /// Both null and -1 mean no credential: -1 gives null, while 5 gives a Credential whose
        /// only set field is Id 5.
        /// </summary>
        private static Credential BuildCredential(int? id)
        {
            if ((id == null) || (id == -1))
            {
                return null;
            }

            return new Credential
            {
                Id = (int)id
            };
        }

        /// <summary>
        /// Only the name is checked; the id and remaining fields are copied by AutoMapper, which
        /// needs a mapping from IndexTemplateDto configured beforehand.
        /// </summary>
        public static IndexTemplate BuildIndexTemplate(
            IndexTemplateDto dto)
        {
            Guard.NotNull(() => dto, dto);
            Guard.ArgumentNullOrEmpty(dto.Name, "name");

            return Mapper.Map<IndexTemplate>(dto);
        }
        /// <summary>
        /// Unlike the DTO overload, both the row's id and its name are checked before mapping.
        /// </summary>
        public static IndexTemplate BuildIndexTemplate(Data.DbModel.DbIndexTemplate dbIndexTemplate)
        {
            Guard.NotNull(() => dbIndexTemplate, dbIndexTemplate);
            Guard.ArgumentNotGreaterThanZero(dbIndexTemplate.Id, "id");
            Guard.ArgumentNullOrEmpty(dbIndexTemplate.Name, "name");

            return Mapper.Map<IndexTemplate>(dbIndexTemplate);
        }
    }
}
