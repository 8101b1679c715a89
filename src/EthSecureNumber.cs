/// <summary>
/// Holds an int as 32 characters, most significant bit first, writing '0' for each set bit and '1'
/// for each clear one; getValue inverts this.
/// </summary>
public class EthSecureNumber {
	char[] code = new char[32];
	
	public EthSecureNumber(int defValue = 0) {
		setValue(defValue);
	}
	
	public void add(int number) {
		setValue(getValue() + number);
	}
	
	public void setValue(int number) {
		for (int i = 0; i < 32; i++) {
			code[31 - i] = ((number >> i) & 1) == 1 ? '0' : '1';
		}
	}

	public int getValue() {
		int result = 0;
		for (int i = 0; i < 32; i++) {
			result = (result << 1) | (code[i] == '1' ? 0 : 1);
		}
		return result;
	}
}
