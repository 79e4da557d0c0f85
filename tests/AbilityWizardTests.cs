using System.IO;
using UnityEngine;
using UnityEngine.UI;
using velnozo;
using Xunit;

namespace Tests
{
    public class AbilityWizardTests : SceneTest
    {
        // Every UI field of the wizard gets its own control, as in the scene.
        static Tabletop_ability_wizard MakeWizard(bool _loadOnStart = false)
        {
            var gameObject = Inactive("Wizard");
            var wizard = gameObject.AddComponent<Tabletop_ability_wizard>();
            foreach (var field in typeof(Tabletop_ability_wizard).GetFields())
            {
                if (field.FieldType == typeof(GameObject)) field.SetValue(wizard, new GameObject(field.Name));
                else if (typeof(Component).IsAssignableFrom(field.FieldType)) field.SetValue(wizard, new GameObject(field.Name).AddComponent(field.FieldType));
            }
            wizard.loadOnStart = _loadOnStart;
            gameObject.SetActive(true);
            Frames(1);
            return wizard;
        }

        static void FillAbility(Tabletop_ability_wizard _wizard, string _name)
        {
            _wizard.CreateNewAbility();
            _wizard.abilityDescField.text = "Burns a foe";
            _wizard.abilityActivateField.text = "casts";
            _wizard.abilityNameField.text = _name;
            _wizard.baseTypeDropdown.value = 1;
            _wizard.rangeDropdown.value = 3;
            _wizard.valAField.text = "4";
            _wizard.valBField.text = "oops";
        }

        [Fact]
        public void ANewAbilityIsCheckedThenAddedToTheLists()
        {
            var wizard = MakeWizard();
            Assert.False(wizard.createParent.activeSelf);
            FillAbility(wizard, "Fireball");
            Assert.True(wizard.createParent.activeSelf);
            var message = wizard.confirmSaveText;
            wizard.abilityDescField.text = "";
            wizard.SaveAbility();
            Assert.Equal("ERROR: Please enter a Description", message.text);
            Assert.Equal(Color.red, message.color);
            wizard.abilityDescField.text = "Burns a foe";
            wizard.abilityActivateField.text = "";
            wizard.SaveAbility();
            Assert.Equal("ERROR: Please enter activate text", message.text);
            wizard.abilityActivateField.text = "casts";
            wizard.baseTypeDropdown.value = 2;
            wizard.SaveAbility();
            Assert.Equal("ERROR: Please enter fly-off text", message.text);
            wizard.baseTypeDropdown.value = 1;
            wizard.abilityNameField.text = "";
            wizard.SaveAbility();
            Assert.Equal("ERROR: Please enter an ability name", message.text);
            Assert.Empty(wizard.abilitiesList);

            wizard.abilityNameField.text = "Fireball";
            wizard.SaveAbility();
            Assert.Equal("Ability added to list", message.text);
            var fireball = Assert.Single(wizard.abilitiesList);
            Assert.Equal(AbilityBaseType.Heal, fireball.abilityType);
            Assert.Equal(3, fireball.range);
            Assert.Equal(4, fireball.affectValA);
            Assert.Equal(0f, fireball.affectValB);
            Assert.Equal(new[] { "Select Existing Ability", "Fireball" }, wizard.existingAbilityDropdown.options.ConvertAll(option => option.text));
            Assert.Equal(new[] { "Unassigned", "Fireball" }, wizard.abilityDDropdown.options.ConvertAll(option => option.text));

            FillAbility(wizard, "Fireball");
            wizard.SaveAbility();
            Assert.Equal("ERROR: Ability Name already in use, Please enter a different ability name", message.text);
            Assert.Single(wizard.abilitiesList);
        }

        [Fact]
        public void AnExistingAbilityIsEditedUnderItsOwnNameButNotAnothers()
        {
            var wizard = MakeWizard();
            FillAbility(wizard, "Fireball");
            wizard.SaveAbility();
            FillAbility(wizard, "Frost");
            wizard.SaveAbility();

            wizard.existingAbilityDropdown.value = 2;
            wizard.LoadExistingAbility();
            Assert.Equal("Frost", wizard.abilityNameField.text);
            Assert.Equal("4", wizard.valAField.text);
            Assert.True(wizard.saveAbilityExisting.gameObject.activeSelf);
            Assert.False(wizard.saveAbility.gameObject.activeSelf);

            wizard.rangeDropdown.value = 5;
            wizard.SaveExistingAbility();
            Assert.Equal("Ability Saved", wizard.confirmSaveText.text);
            Assert.Equal(5, wizard.abilitiesList[1].range);

            wizard.abilityNameField.text = "Fireball";
            wizard.SaveExistingAbility();
            Assert.Equal("ERROR: Ability Name already in use, Please enter a different ability name", wizard.confirmSaveText.text);
            Assert.Equal("Frost", wizard.abilitiesList[1].abilityName);

            // Back on the header option there is no ability to save into.
            wizard.existingAbilityDropdown.value = 0;
            wizard.abilityNameField.text = "Ice";
            wizard.SaveExistingAbility();
            Assert.Equal("ERROR: Please select an existing ability", wizard.confirmSaveText.text);
            Assert.Equal(new[] { "Fireball", "Frost" }, wizard.abilitiesList.ConvertAll(ability => ability.abilityName));
        }

        [Fact]
        public void LoadoutsAreWrittenShownAndDescribed()
        {
            var wizard = MakeWizard();
            FillAbility(wizard, "Fireball");
            wizard.SaveAbility();
            wizard.characterLoadouts.Add(new CharacterLoadout { characterSelection = CharacterSelection.PlayerRanger, abilities = new int[4] });
            wizard.characterLoadouts.Add(new CharacterLoadout { characterSelection = CharacterSelection.PlayerFighter, abilities = new int[4] });

            wizard.characterSelectionDropdown.value = 1;
            wizard.abilityBDropdown.value = 1;
            wizard.hpField.text = "12";
            wizard.movementField.text = "3";
            wizard.SetCharacterLoadout(1);
            var fighter = wizard.characterLoadouts[1];
            Assert.Equal(new[] { 0, 1, 0, 0 }, fighter.abilities);
            Assert.Equal(12f, fighter.healthPoints);
            Assert.Equal(3f, fighter.movementRange);
            Assert.StartsWith("Fireball \nBurns a foe \n Type: Heal \n Range: 3 \n AOE: 0 \n", wizard.loadoutDescText.text);
            wizard.SetCharacterLoadout(0);
            Assert.Equal("No ability assigned - and that's ok, sometimes", wizard.loadoutDescText.text);

            wizard.characterSelectionDropdown.value = 0;
            wizard.LoadCharacterLoadout();
            Assert.Equal(0, wizard.abilityBDropdown.value);
            Assert.Equal("0", wizard.hpField.text);
            wizard.characterSelectionDropdown.value = 1;
            wizard.LoadCharacterLoadout();
            Assert.Equal(1, wizard.abilityBDropdown.value);
            Assert.Equal("12", wizard.hpField.text);
            Assert.Equal("3", wizard.movementField.text);
        }

        [Fact]
        public void SaveSerialWritesTheDataFileThatLoadOnStartReadsBack()
        {
            Application.dataPath = Path.Combine(Path.GetTempPath(), "wizard-" + System.Guid.NewGuid().ToString("N"));
            var folder = Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources", "Tabletop_Abilities")).FullName;
            try
            {
                var wizard = MakeWizard();
                FillAbility(wizard, "Fireball");
                wizard.SaveAbility();
                wizard.characterLoadouts.Add(new CharacterLoadout { charName = "Ranger", abilities = new[] { 1, 0, 0, 0 }, healthPoints = 9 });
                wizard.SaveSerial();
                Assert.Equal("Abilities saved to file", wizard.loadoutSaveText.text);
                Assert.True(File.Exists(Path.Combine(folder, "tabletop_abilities_characters.dat")));

                var reader = MakeWizard(true);
                Assert.Equal("Fireball", Assert.Single(reader.abilitiesList).abilityName);
                Assert.Equal(9f, Assert.Single(reader.characterLoadouts).healthPoints);
                Assert.Equal("9", reader.hpField.text);
                Assert.Equal(1, reader.abilityADropdown.value);
                Assert.Equal("Ranger", reader.characterLoadouts[0].charName);
                Assert.Equal("Fireball", reader.existingAbilityDropdown.options[1].text);
            }
            finally
            {
                Directory.Delete(Application.dataPath, true);
            }
        }
    }
}
