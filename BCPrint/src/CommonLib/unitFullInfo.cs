namespace CommonLib
{
    /// <summary>
    /// What is known of the connected unit. Timezone is the unit's zone as text, e.g. "GMT 0000";
    /// null when it is not known.
    /// </summary>
    public class unitFullInfo
    {
        public string Timezone { get; set; }
    }
}
