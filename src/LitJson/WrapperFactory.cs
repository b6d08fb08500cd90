/*
 * Parameterless delegate returning an IJsonWrapper, serving as a LitJson wrapper factory.
 */
namespace LitJson {
	public delegate IJsonWrapper WrapperFactory ();
}
