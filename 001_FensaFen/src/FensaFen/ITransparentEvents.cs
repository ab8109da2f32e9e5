// PLACEHOLDER: to be written
namespace FensaFen;

public interface ITransparentEvents {}
