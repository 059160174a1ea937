using System;
using System.IO;
using CydeTec.Core;

namespace CydeTec.Model.Licensing
{
    /// <summary>
    ///     License container.
    /// </summary>
    public class LicenseFile
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="LicenseFile" /> class.
        /// </summary>
        /// <param name="dateAdded">The <see cref="LicenseFile.DateAdded" /> value.</param>
        /// <param name="isPerpetual">The <see cref="LicenseFile.IsPerpetual" /> value.</param>
        /// <param name="expiryDate">The <see cref="LicenseFile.ExpiryDate" /> value.</param>
        /// <param name="file">The <see cref="LicenseFile.File" /> value.</param>
        /// <param name="addedBy">The <see cref="LicenseFile.AddedBy" /> value.</param>
        /// <param name="id">The <em>optional</em> <see cref="LicenseFile.Id" /> value.</param>
        public LicenseFile(DateTime dateAdded,
                           bool isPerpetual,
                           DateTime expiryDate,
                           string file,
                           string addedBy,
                           int? id = null)
        {
            // The added date must be a UTC date.
            dateAdded.ArgumentNull(nameof(dateAdded));
            dateAdded.ArgumentNotUtcDate(nameof(dateAdded));

            // Expiry is validated only for non-perpetual licences. Perpetual ones store
            // DateTime.MinValue whatever date was passed.
            if (!isPerpetual)
            {
                expiryDate.ArgumentNull(nameof(expiryDate));
                expiryDate.ArgumentNotUtcDate(nameof(expiryDate));
            }
            file.ArgumentNull(nameof(file));
            addedBy.ArgumentNull(nameof(addedBy));

            DateAdded = dateAdded;
            IsPerpetual = isPerpetual;
            ExpiryDate = isPerpetual ? DateTime.MinValue : expiryDate;
            File = file;
            AddedBy = addedBy;
            Id = id;
        }


        /// <summary>
        ///     Initialize License.
        /// </summary>
        /// <param name="licenseStream"></param>
        /// <param name="addedBy"></param>
        public LicenseFile(Stream licenseStream, string addedBy)
        {
            licenseStream.ArgumentNull(nameof(licenseStream));
            addedBy.ArgumentNull(nameof(addedBy));

            AddedBy = addedBy;

            // Records the import moment in UTC. Id, IsPerpetual and ExpiryDate stay at their
            // defaults until set elsewhere.
            DateAdded = DateTime.UtcNow;

            // Disposing the reader also closes licenseStream, so callers cannot reuse the stream
            // afterwards.
            using (var reader = new StreamReader(licenseStream))
            {
                this.File = reader.ReadToEnd();
            }
        }

        /// <summary>
        ///     The database reference key.
        /// </summary>
        public int? Id { get; private set; }

        /// <summary>
        ///     The date the license was sent or imported by the administrator. (UTC)
        /// </summary>
        public DateTime DateAdded { get; private set; }

        /// <summary>
        ///     Specifies if the license contains an expiration date.
        /// </summary>
        public bool IsPerpetual { get; set; }

        /// <summary>
        ///     The date that the license expires.(UTC)
        /// </summary>
        public DateTime ExpiryDate { get; set; }

        /// <summary>
        ///     The Xml formatted license data file.
        /// </summary>
        public string File { get; private set; }

        /// <summary>
        ///     The user name of the user that inserted the license.
        /// </summary>
        public string AddedBy { get; private set; }
    }
}
