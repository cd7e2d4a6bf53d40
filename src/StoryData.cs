/// <summary>
/// 劇情資料: one line of a story in Resources/Story/&lt;n&gt;.json. Characther is "Player" or the
/// magician; Info is the line itself.
/// </summary>
public class StoryData
{
    public string Characther;
    public string Info;
}
