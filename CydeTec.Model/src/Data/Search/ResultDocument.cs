/*
 * One search hit, made up of a document id and score, with an optional file name and last-modified
 * date.
 */
using System;

namespace CydeTec.Model.Data.Search
{
    public class ResultDocument
    {
        public float Score { get; private set; }
        public int Id { get; private set; }
        public string FileName { get; private set; }
        public DateTime? LastModified { get; private set; }

        /// <summary>
        /// FileName and LastModified stay null with this constructor.
        /// </summary>
        public ResultDocument(int id, float score)
        {
            Score = score;
            Id = id;
        }

        public ResultDocument(int id, string fileName, DateTime? lastModified, float score)
        {
            Score = score;
            Id = id;
            FileName = fileName;
            LastModified = lastModified;
        }
    }
}
