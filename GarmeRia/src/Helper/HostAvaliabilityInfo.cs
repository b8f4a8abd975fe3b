namespace GarmeRia.Helper
{
    /// <summary>
    /// Result of a heartbeat probe; equal values are equal, so a problem is stored once.
    /// </summary>
    public class HostAvaliabilityInfo
    {
        public bool IsAvaliable { get; set; }
        public string Error { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as HostAvaliabilityInfo;
            return other != null && IsAvaliable == other.IsAvaliable && Error == other.Error;
        }

        public override int GetHashCode()
        {
            return IsAvaliable.GetHashCode() ^ (Error ?? string.Empty).GetHashCode();
        }
    }
}
