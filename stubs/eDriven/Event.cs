// Stand-in for eDriven's Event: a message named by its type string.
namespace eDriven.Core.Events
{
    public class Event
    {
        public Event(string type)
        {
            Type = type;
        }

        public string Type { get; set; }
    }
}
