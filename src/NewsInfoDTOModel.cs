/// <summary>
/// A news item: ids, title, content, and publish and expiration dates kept as strings.
/// </summary>
public class NewsInfoDTOModel : AbstractParameter {
    public int id;
    public int productID;
    public string title;
    public string content;
    public string publishDate;
    public string expirationDate;
}
