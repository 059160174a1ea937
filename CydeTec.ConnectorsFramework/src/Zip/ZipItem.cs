/*
 * Immutable description of one archive entry: whether it is a directory, its name, its timestamp
 * and its size.
 */
using System;

namespace CydeTec.ConnectorsFramework.Zip
{
    public class ZipItem
    {
        public ZipItem(bool isDirectory, string name, DateTime dateTime, long size)
        {
            IsDirectory = isDirectory;
            Name = name;
            DateTime = dateTime;
            // Size is stored as given; nothing here checks its range.
            Size = size;
        }

        public bool IsDirectory { get; private set; }
        public string Name { get; private set; }
        public DateTime DateTime { get; private set; }
        public long Size { get; private set; }
    }
}
