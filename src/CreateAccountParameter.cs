/// <summary>
/// Carries the fields for a new account: user name, email, language, an integer unit preference,
/// personal and company contact details, a corporate account code and a password.
/// </summary>
public class CreateAccountParameter : AbstractParameter {
	public string userName;

	public string email;

	public string language;

	public int unitPreference;

	public string firstName;

	public string lastName;

	public string company;

	public string phone;

	public string country;

	public string countryCode;

	public string address1;

	public string city;

	public string state;

	public string postalCode;

	public string corpAcctCode;

	public string password;
}
