/*
 * Checks single components built on bare GameObjects instead of scenes: condition rules,
 * statements of several conditions, the keypad, PersianText and the email check. Deriving from
 * Play still gives each test a fresh engine.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RulesTests : Play
{
    static BaseNode Node(bool triggered)
    {
        var node = new GameObject("Node").AddComponent<BaseNode>();
        node.isTriggered = triggered;
        return node;
    }

    /// <summary>
    /// Each row gives the rule, whether node1 and node2 are triggered, and the expected result. The
    /// NODE1 rules ignore node2, and NOTHING holds with neither node triggered.
    /// </summary>
    [Theory]
    [InlineData(CONDITION_OF_ACTION.NODE1_TRIGGERED, true, false, true)]
    [InlineData(CONDITION_OF_ACTION.NODE1_TRIGGERED, false, true, false)]
    [InlineData(CONDITION_OF_ACTION.NODE1_NOT_TRIGGERED, true, false, false)]
    [InlineData(CONDITION_OF_ACTION.AND, true, true, true)]
    [InlineData(CONDITION_OF_ACTION.AND, true, false, false)]
    [InlineData(CONDITION_OF_ACTION.OR, false, true, true)]
    [InlineData(CONDITION_OF_ACTION.OR, false, false, false)]
    [InlineData(CONDITION_OF_ACTION.XOR, true, true, false)]
    [InlineData(CONDITION_OF_ACTION.XOR, false, true, true)]
    [InlineData(CONDITION_OF_ACTION.NOTHING, false, false, true)]
    public void ConditionRules(CONDITION_OF_ACTION rule, bool first, bool second, bool result)
    {
        var condition = new Condition { condition = rule, node1 = Node(first), node2 = Node(second) };
        Assert.Equal(result, Condition.GetResult(condition));
    }

    [Fact]
    public void StatementsJoinTheirConditionsByAndOrOr()
    {
        var statement = new ConditionedStatement { conditions = new List<Condition> {
            new Condition { condition = CONDITION_OF_ACTION.NODE1_TRIGGERED, node1 = Node(true) },
            new Condition { condition = CONDITION_OF_ACTION.NODE1_TRIGGERED, node1 = Node(false) } } };
        statement.SC = STATEMENT_CONDITION.AND;
        Assert.False(statement.CalculateResult());
        statement.SC = STATEMENT_CONDITION.OR;
        Assert.True(statement.CalculateResult());
    }

    [Fact]
    public void KeypadClearsDeletesAndTakesCombinationDigitsInAnyOrder()
    {
        var keypad = new GameObject("Keypad");
        var device = keypad.AddComponent<PasswordDevice>();
        device.mesh = keypad.AddComponent<TextMesh>();
        BaseNode door = device.DestNode = Node(false);
        device.CorrectPass = "42";
        // Key 10 clears and key 11 deletes the last digit: 1 and 2 are cleared, 4 and 3 are typed,
        // 3 is deleted, leaving " 4". Then 2 makes "42", which triggers the door and hides the
        // keypad.
        foreach (string key in new[] { "1", "2", "10", "4", "3", "11" })
            device.TakeInput(key);
        Game.Frame();
        Assert.Equal(" 4", device.mesh.text);
        device.TakeInput("2");
        Game.Frame();
        Assert.True(door.isTriggered);
        Assert.False(keypad.activeSelf);

        door.isTriggered = false;
        keypad.SetActive(true);
        device.IsCombPass = true;
        device.CombinationPassword = "1234";
        // The wrong digits 5123 leave only the leading space. Then 3, 1, 2, 4, the combination's
        // digits in another order, trigger the door only at the fourth.
        foreach (string key in new[] { "10", "5", "1", "2", "3" })
            device.TakeInput(key);
        Game.Wait(0.1f);
        Assert.Equal(" ", device.mesh.text);
        foreach (string key in new[] { "3", "1", "2" })
            device.TakeInput(key);
        Game.Wait(0.1f);
        Assert.False(door.isTriggered);
        device.TakeInput("4");
        Game.Wait(0.1f);
        Assert.True(door.isTriggered);
    }

    [Fact]
    public void PersianTextJoinsLettersRightToLeftAndKeepsNumbersLeftToRight()
    {
        var text = new GameObject("Text").AddComponent<TextMesh>();
        text.gameObject.AddComponent<PersianText>().SetText("سلام گل 12");
        // Shape makes س initial (0xFEB1 + 2), ل with the next ا the lam-alef 0xFEFB + 1 because س
        // joins it, م after ا isolated, گ initial (0xFB92 + 2) and the last ل final. Reverse then
        // writes them right to left but copies "12" forward as one run.
        Assert.Equal("12 \uFEDE\uFB94 \uFEE1\uFEFC\uFEB3", text.text);
    }

    [Fact]
    public void EmailCheckTellsAWellFormedAddressFromABadOne()
    {
        // Spaces around an address are allowed; a domain without a dot is refused.
        Assert.True(EmailStringValidityChecker.isEmail_static(" reader@farar.ir "));
        Assert.False(EmailStringValidityChecker.isEmail_static("reader@farar"));
        var checker = new GameObject("Checker").AddComponent<EmailStringValidityChecker>();
        checker.EMAIL = "reader@farar.ir";
        Assert.True(checker.result);
    }
}
