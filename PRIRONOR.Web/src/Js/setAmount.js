// The quantity box of each cart row (httphandler/Cartcooks.ashx, User/UserCart.aspx): − and + step it,
// and a typed quantity is held, between 1 and the product's limit (a limit of 0 sets none).
var setAmount = {
    set: function (box, sum, limit) {
        var input = document.getElementById(box.substring(1));
        sum = parseInt(sum, 10);
        if (isNaN(sum) || sum < 1) sum = 1;
        if (limit > 0 && sum > limit) sum = limit;
        input.value = sum;
    },
    reduce: function (box, n) {
        this.set(box, parseInt(document.getElementById(box.substring(1)).value, 10) - 1);
    },
    add: function (box, n, limit) {
        this.set(box, parseInt(document.getElementById(box.substring(1)).value, 10) + 1, limit);
    },
    modify: function (box, n, limit) {
        this.set(box, document.getElementById(box.substring(1)).value, limit);
    }
};
