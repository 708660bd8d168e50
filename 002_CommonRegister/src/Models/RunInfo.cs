/*
 * Holds the outcome of a run: a code, an arbitrary result object, and done and total counts from
 * which a percentage is derived.
 */
namespace CommonRegister.Models
{
    internal class RunInfo
    {
        public RunInfo()
        {

        }

        public RunInfo(int code = 0, object obj = null, int succeedOrDoneCount = 0, int totalcount = 0)
        {
            this.Code = code;
            this.SucceedOrDoneCount = succeedOrDoneCount;
            this.TotalCount = totalcount;
            this.Obj = obj;
        }

        public int Code { get; set; }
        public int SucceedOrDoneCount { get; set; }
        public int TotalCount { get; set; }
        public object Obj { get; set; }
        /// <summary>
        /// Converted to double before dividing, so 3 done of 12 gives 25 rather than 0; a
        /// TotalCount of 0 yields NaN or infinity instead of throwing.
        /// </summary>
        public double Percent { get { return (double)SucceedOrDoneCount / TotalCount * 100; } }

    }
}
