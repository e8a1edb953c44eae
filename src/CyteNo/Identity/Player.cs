/*
 * A player's server id and display name, filled from server answers.
 */
namespace CyteNo.Identity
{
    public class Player
    {
        public string ID { get; set; }
        public string DisplayName { get; set; }
    }
}
