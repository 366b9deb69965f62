/*
 * Holds the game and input contexts behind a lazily created shared instance. Construction ends by
 * reflectively calling each public method marked PostConstructor; here that registers a primary
 * entity index over Monster entities, keyed by id.
 */
using Entitas;

public class Contexts : IContexts {

    static Contexts _sharedInstance;

    public const string Monster = "Monster";

    public static Contexts sharedInstance {
        get {
            if (_sharedInstance == null) {
                _sharedInstance = new Contexts();
            }

            return _sharedInstance;
        }
        set { _sharedInstance = value; }
    }

    public GameContext game { get; set; }
    public InputContext input { get; set; }

    /// <summary>
    /// Builds a new array on every access.
    /// </summary>
    public IContext[] allContexts { get { return new IContext [] { game, input }; } }

    public Contexts() {
		game = new GameContext();
		input = new InputContext();

        var postConstructors = System.Linq.Enumerable.Where(
                GetType().GetMethods(), 
                method => System.Attribute.IsDefined(method, typeof(Entitas.CodeGeneration.Attributes.PostConstructorAttribute)));

        foreach (var postConstructor in postConstructors) {
            // Runs InitializeEntityIndices only after game exists, since it reads game.
            postConstructor.Invoke(this, null);
         }
    }

    public void Reset() {
        var contexts = allContexts;
        foreach (var context in contexts) {
            context.Reset();
        }
    }

    [Entitas.CodeGeneration.Attributes.PostConstructor] public void InitializeEntityIndices() {
		// Maps each Monster entity's MonsterComponent.id to that entity under the name Monster;
		// GetEntityWithMonster reads it back.
		game.AddEntityIndex(new PrimaryEntityIndex<GameEntity, int>(
            Monster,
            game.GetGroup(GameMatcher.Monster),
            (e, c) => ((MonsterComponent)c).id));
	}
}
