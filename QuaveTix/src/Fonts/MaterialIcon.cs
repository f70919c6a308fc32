namespace QuaveTix.Fonts
{
    /// <summary>
    /// The Material Design icons the program shows. Each name is the icon's name in the Material
    /// Design Icons set with '-' written as '_'; MaterialDesignIconToIconCode turns it into the
    /// icon's drawing.
    /// </summary>
    public enum MaterialIcon
    {
        alert,
        alert_octagon,
        alert_outline,
        calendar,
        chart_areaspline,
        chart_bubble,
        chart_gantt,
        chevron_down,
        chevron_right,
        clock,
        cog,
        file_certificate,
        help_circle_outline,
        information_outline,
        monitor,
        router_network,
        transit_connection
    }
}
