using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void StartClearsPanelAndLoadsMainMenu () {
		PlayerPrefs.SetInt ("Panel", 3);
		Make<BeforeMainMenu> ();
		Run (0.1f);
		Assert.Equal (0, PlayerPrefs.GetInt ("Panel", -1));
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}
}
