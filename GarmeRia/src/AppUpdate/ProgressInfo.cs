namespace com.evralin.AppUpdate
{
    /// <summary>
    /// Download progress: Value goes from Minimum to Maximum.
    /// </summary>
    public class ProgressInfo
    {
        public ProgressInfo(double value, double minimum, double maximum)
        {
            Value = value;
            Minimum = minimum;
            Maximum = maximum;
        }

        public double Value { get; private set; }
        public double Minimum { get; private set; }
        public double Maximum { get; private set; }
    }
}
