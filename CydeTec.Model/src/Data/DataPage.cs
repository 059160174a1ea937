/*
 * Describes one requested page. Number and Size are fixed once the constructor checks them with
 * Guard. TotalPages starts at 1 and can be set publicly afterwards.
 */
using CydeTec.Core;

namespace CydeTec.Model.Data
{
    public class DataPage
    {
        public DataPage(int number, int size)
        {
            Guard.ArgumentNotGreaterThanZero(number, "number");
            Guard.ArgumentNotGreaterThanZero(size, "size");
            Number = number;
            Size = size;
            TotalPages = 1;
        }

        public int Number { get; private set; }
        public int Size { get; private set; }
        public int TotalPages { get; set; }
    }
}
