/*
 * Describes a disk by name and label and formats it for display.
 */
namespace MideRel.Shared.Models;

public record Disk
{
    public string Name { get; init; }
    public string Label { get; init; }

    public Disk(string Name, string Label)
    {
        this.Name = Name;
        this.Label = Label;
    }

    public override string ToString()
    {
        // For example, Name D:\ with an empty Label shows Local disk (D:).
        var prefix = Name.Length >= 2 ? Name.Substring(0, 2) : Name;
        return $"{(string.IsNullOrEmpty(Label) ? "Local disk" : Label)} ({prefix})";
    }
}
